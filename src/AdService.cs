/*
 * Keeps one AdService alive across scene loads, with a later copy destroying its own object, and
 * spaces interstitial ads by a count of games. Init must run before the other members, because it
 * creates the interstitial they read, and it tells GM when it is done.
 */
using System;
using UnityEngine;
using AdNetwork;

public class AdService : MonoBehaviour {

    private const int GamesBetweenAds = 3;

    private static AdService _instance;

    private Interstitial _interstitial;

    private int _count;

    public static AdService Instance {
        get { return _instance; }
    }

    protected void Awake() {
        if (_instance != null && _instance != this) {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Init() {
        _interstitial = new Interstitial();
        _count = 0;
        LoadAd();
        GM.Instance.AdServiceInitCompleted();
    }

    public void UpdateCount() {
        _count++;
    }

    public void LoadAd() {
        if (!_interstitial.IsLoaded) {
            _interstitial.Load();
        }
    }

    public bool LoadedAndCanShow {
        // With GamesBetweenAds at 3, a loaded ad becomes eligible after three UpdateCount calls
        // since the last show. ShowAd itself does not check the count.
        get { return _interstitial.IsLoaded && _count >= GamesBetweenAds; }
    }

    public bool ShowAd(Action onClosed) {
        if (!_interstitial.IsLoaded) {
            return false;
        }
        _count = 0;
        _interstitial.Show(onClosed);
        return true;
    }
}
