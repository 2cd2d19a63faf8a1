/*
 * Plays the game's sound effects and music through one persistent object whose children each carry
 * an AudioSource. Start finds those children by name. The static Play methods go through the
 * singleton and do nothing if no instance exists yet or its source has not been assigned. Music
 * starts once, and later requests are ignored.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Set by the first instance's Awake; copies in later scenes destroy themselves, so the same
    /// sources keep playing across loads.
    /// </summary>
    static SoundManager _instance;

    AudioSource _soundPunch;
    AudioSource _soundDie;
    AudioSource _soundFriend;
    AudioSource _soundSpawn;
    AudioSource _soundPopup;
    AudioSource _soundBlast;
    AudioSource _soundMusic;
    AudioSource _soundLaser;
    bool _musicIsStarted = false;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    protected void Start()
    {
        // Each named child must exist and carry an AudioSource. FindChild returns null for a
        // missing name, the GetComponent call on it then throws, and the fields after it stay
        // unassigned.
        _soundPunch   = transform.FindChild("punch").GetComponent<AudioSource>();
        _soundDie = transform.FindChild("die").GetComponent<AudioSource>();
        _soundFriend  = transform.FindChild("friend").GetComponent<AudioSource>();
        _soundSpawn = transform.FindChild("spawn").GetComponent<AudioSource>();
        _soundPopup = transform.FindChild("popup").GetComponent<AudioSource>();
        _soundBlast = transform.FindChild("blast").GetComponent<AudioSource>();
        _soundMusic = transform.FindChild("music").GetComponent<AudioSource>();
        _soundLaser = transform.FindChild("laser").GetComponent<AudioSource>();
    }

	protected void Update () {
    
    }

    protected void Awake()
    {
        // The early return keeps a duplicate from replacing the instance or being kept across
        // loads.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            _instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    static public void PlayPunch()
    {
        // Calling Play on a source that is already playing restarts the clip rather than layering
        // a second one.
        if(_instance != null && _instance._soundPunch != null)
            _instance._soundPunch.Play();
    }

    static public void PlayDie()
    {
        if (_instance != null && _instance._soundDie != null)
            _instance._soundDie.Play();
    }

    static public void PlayFriend()
    {
        if (_instance != null && _instance._soundFriend != null)
            _instance._soundFriend.Play();
    }

    static public void PlaySpawn()
    {
        if (_instance != null && _instance._soundSpawn != null)
            _instance._soundSpawn.Play();
    }

    static public void PlayPopup()
    {
        if (_instance != null && _instance._soundPopup != null)
            _instance._soundPopup.Play();
    }

    static public void PlayBlast()
    {
        if (_instance != null && _instance._soundBlast != null)
            _instance._soundBlast.Play();
    }

    static public void PlayMusic()
    {
        // _musicIsStarted is never reset, so after the first start later calls do nothing, even if
        // the music has since stopped.
        if (_instance != null && _instance._soundMusic != null && !_instance._musicIsStarted)
        {
            _instance._soundMusic.Play();
            _instance._musicIsStarted = true;
        }
    }

    static public void PlayLaser()
    {
        if (_instance != null && _instance._soundLaser != null)
            _instance._soundLaser.Play();
    }
}
