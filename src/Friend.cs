/*
 * Pooled friend that falls toward the home base at a speed set by difficulty. Its move job runs
 * only while _canMove is set, which Reuse turns on. Reaching the base scores a point and marks it
 * done. Being hit by a bullet plays a death animation, kills the player and stops its movement.
 */
using System;
using UnityEngine;

public class Friend : MonoBehaviour, IPoolable {

    private Action _dieAction;
    private Func<bool> _jobMove;
    private Worker _w;
    private ColorSet _colorSet;
    private bool _canMove = false;
    private bool _isFake;
    
    private float _speed = 5;
    private bool _isAlive = true;

    protected void Start()
    {
    }
    
    protected void Update()
    {
        // Movement starts only after Reuse, even though Init already builds the worker on enable.
        if (_canMove) {
            _w.Run();
        }
    }
    
    /// <summary>
    /// Reuse and Free forward to the Friend on the given object when it is not this one.
    /// </summary>
    public void Reuse(GameObject go) {
        if (go != this.gameObject) {
            go.GetComponent<Friend>().Reuse(go);
        }
        else {
            gameObject.SetActive(true);
            _canMove = true;
        }
    }
    
    public bool CanUse(GameObject go) {
        return (!go.activeInHierarchy);
    }
    
    public void Free(GameObject go) {
        if (go != this.gameObject) {
            go.GetComponent<Friend>().Free(go);
        }
        else {
            gameObject.SetActive(false);
        }
    }
    
    
    public void OnEnable() {
        Init();
    }
    
    private void Init() {

        _isAlive = true;
        UpdateSpeed();

        // Frees only when the friend has reached the base. A stop caused by a bullet hit leaves
        // the object active.
        _dieAction = () => {
            if (!_isAlive) {
                Free(gameObject);
            }
        };

        _jobMove = () => {

            transform.position = new Vector3(this.transform.position.x, this.transform.position.y - Time.deltaTime * _speed, this.transform.position.z);

            // A fake friend's job never returns true.
            if (_isFake) {
                return false;
            }
            else {
                // Returns true once the friend is done, the player is dead, or movement has been
                // stopped.
                return (!_isAlive || !Player.IsAlive || !_canMove);
            }
        };

        _w = new Worker();
        _w.AddJob(new Job(_jobMove, _dieAction));
        
    }

    private void UpdateSpeed() {
        if (_isFake) {
            _speed = 5;
        }
        else {
            // Real friends use 2 × the difficulty factor, the same as enemies.
            _speed = GameDifficulty.FriendSpeed;
        }
    }
    
    public void OnTriggerEnter2D(Collider2D collision) {

        if (collision.tag == "homebase") {
            // UpdateColor must have run first, since the player takes this friend's color id.
            _isAlive = false;
            SoundManager.PlayFriend();
            Player.SetColorSet(_colorSet.Id);
            Score.AddScore(1);
            if (!Player.IsAlive) {
                Free(this.gameObject);
            }
        }

        if (collision.tag == "bullet") {
            GetComponent<Animator>().SetTrigger("die");
            Player.Die();
            // Stopping movement also stops the worker, because Update no longer runs it.
            _canMove = false;
        }
    }

    public void UpdateColor() {
        _colorSet = ColorSet.GetRandomColor();
        transform.GetComponent<SpriteRenderer>().color = _colorSet.Color2;
    }

    public void SetFake(bool isFake) {
        _isFake = isFake;
    }
}
