/*
 * Pooled enemy that falls down the screen at a speed set by difficulty. A Worker runs a move job
 * each frame, paired with a die action that frees the object only once it is marked dead. A bullet
 * hit kills it and credits the player. Reaching the home base kills the player.
 */
using System;
using UnityEngine;

public class Enemy : MonoBehaviour, IPoolable {

    private Action _dieAction;
    private Func<bool> _jobMove;
    private Worker _w;
    private ColorSet _colorSet;
    private bool _isFake = false;

    private float _speed = 5;
    private bool _isAlive = true;

    protected void Start()
    {
    }
    
    protected void Update()
    {
        // Init must have run through OnEnable first, since _w is only created there.
        _w.Run();
    }
    
    /// <summary>
    /// Reuse and Free forward to the Enemy on the given object when it is not this one.
    /// </summary>
    public void Reuse(GameObject go) {
        if (go != this.gameObject) {
            go.GetComponent<Enemy>().Reuse(go);
        }
        else {
            gameObject.SetActive(true);
        }
    }
    
    public bool CanUse(GameObject go) {
        return (!go.activeInHierarchy);
    }
    
    public void Free(GameObject go) {
        if (go != this.gameObject) {
            go.GetComponent<Enemy>().Free(go);
        }
        else {
            gameObject.SetActive(false);
        }
    }

    public void OnEnable() {
        Init();
    }
    
    /// <summary>
    /// Runs on every activation, so a reused enemy starts alive with a fresh speed and a fresh
    /// worker.
    /// </summary>
    private void Init() {

        _isAlive = true;
        UpdateSpeed();

        // Checks _isAlive again, so it frees nothing when the job ended only because the player
        // died.
        _dieAction = () => {
            if (!_isAlive) {
                Free(gameObject);
            }
        };

        _jobMove = () => {

            transform.position = new Vector3(this.transform.position.x, this.transform.position.y - Time.deltaTime * _speed, this.transform.position.z);

            // A fake enemy's job never returns true, so it keeps falling until something else
            // frees it.
            if (_isFake) {
                return false;
            }
            else {
                // Returns true once this enemy is dead or the player is dead.
                return (!_isAlive || !Player.IsAlive);
            }
        };

        _w = new Worker();
        _w.AddJob(new Job(_jobMove, _dieAction));
        
    }

    private void UpdateSpeed() {
        if (_isFake) {
            // Fake enemies keep a fixed speed of 5. Real ones use 2 × the difficulty factor, which
            // is 3.0 at the start.
            _speed = 5;
        }
        else {
            _speed = GameDifficulty.EnemySpeed;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "bullet") {
            SoundManager.PlayPunch();
            _isAlive = false;
            // The explosion is placed here and tinted with this enemy's color id. UpdateColor must
            // have run first, or _colorSet is null.
            GamePool.Explosion.ReleaseObject((x) => {
                x.transform.position = transform.position;
                x.GetComponent<Explosion>().SetColorSet(_colorSet.Id);
            });
            Player.SetColorSet(_colorSet.Id);
            Score.AddScore(1);
            // When the player is already dead, the enemy is freed at once rather than left to its
            // job.
            if (!Player.IsAlive) {
                Free(this.gameObject);
            }
        }
        if (collision.tag == "homebase") {
            Player.Die();
            _isAlive = false;
        }
    }

    public void UpdateColor() {
        _colorSet = ColorSet.GetRandomColor();
        // Only the child named look is tinted, with Color2.
        transform.FindChild("look").GetComponent<SpriteRenderer>().color = _colorSet.Color2;
    }

    public void SetFake(bool isFake) {
        _isFake = isFake;
    }
}
