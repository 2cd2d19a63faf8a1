/*
 * Spawns enemies and friends from their pools on a timer. A Worker runs one job each frame that
 * advances a clock, but only on the menu screen or while the game runs. Each time the clock passes
 * the limit, it spawns and reads a new limit. A fake emitter spawns every 0.5 seconds regardless
 * of player state. A real one uses the difficulty interval and spawns only while the player is
 * alive.
 */
using System;
using UnityEngine;

public class Emitter : MonoBehaviour {

    private Worker _w;
    private float _timeElapsed = 0;
    private float _timeLimit = 2;
    private Func<bool> _f;
    private Action _c;
    private float _lastX = 0;
    public bool IsFake = false;

    protected void Start() {
        // Init runs on both Start and OnEnable, rebuilding the worker and resetting the last spawn
        // x each time; the elapsed time is kept.
        Init();
    }

    public void OnEnable() {
        Init();
    }
    
    private void Init() {
        _lastX = 0;
        UpdateTimeLimit();
        // The job returns false on every call, so it stays in the worker for the emitter's whole
        // life.
        _f = () => {
            
            if (ScreenManager.CurrentScreen == GameScreen.Menu || GameState.IsRunning) {
                _timeElapsed += Time.deltaTime;
                // With the starting difficulty factor of 1.5, EmitterInterval is 1.5 / 1.5 = 1.0
                // second between spawns.
                if (_timeElapsed >= _timeLimit) {
                    CreateEnemyOrFriend();
                    _timeElapsed = 0;
                    UpdateTimeLimit();
                }
            }

            return false;
        };
        _c = () => {};
        _w = new Worker();
        _w.AddJob(new Job(_f, _c));
    }

    private void CreateEnemyOrFriend() {
        if (IsFake) {
            GenerateObject();
        }
        else {
            if (Player.IsAlive) {
                GenerateObject();
                SoundManager.PlaySpawn();
            }
        }
    }

    private void GenerateObject() {
        // Range(1, 101) on ints yields 1 to 100, so values 41 to 100 give an enemy (60%) and 1 to
        // 40 a friend (40%).
        int a = UnityEngine.Random.Range(1, 101);
        if (a > 40) {
            // The callback copies this emitter's fake flag onto the object and picks it a random
            // color.
            var e = GamePool.Enemies.ReleaseObject((x) => {
                x.GetComponent<Enemy>().SetFake(IsFake);
                x.GetComponent<Enemy>().UpdateColor();
            });
            Vector3 newPos;
            // Draws random x values until one lies at least 0.75 from the previous spawn. For
            // example, with a last x of 1.0, a draw of 1.5 is rejected and 0.2 is accepted.
            while (true) {
                newPos = new Vector3(UnityEngine.Random.Range(-3f, 3f), transform.position.y, transform.position.z);
                if (CheckPosition("enemy", newPos)) {
                    break;
                }
            }
            e.transform.position = newPos;
            _lastX = newPos.x;
        }
        else {
            var e = GamePool.Friends.ReleaseObject((x) => {
                x.GetComponent<Friend>().SetFake(IsFake);
                x.GetComponent<Friend>().UpdateColor();
            });
            Vector3 newPos;
            while (true) {
                newPos = new Vector3(UnityEngine.Random.Range(-3f, 3f), transform.position.y, transform.position.z);
                if (CheckPosition("friend", newPos)) {
                    break;
                }
            }
            e.transform.position = newPos;
            _lastX = newPos.x;
        }
    }

    private bool CheckPosition(string type, Vector3 p) {
        // The type argument is not read; only the distance from the last spawn x decides.
        float min = Mathf.Min(_lastX, p.x);
        float max = Mathf.Max(_lastX, p.x);
        float diff = max - min;
        if (diff >= 0.75f) {
            return true;
        }
        return false;
    }

    private void UpdateTimeLimit() {
        if (IsFake) {
            _timeLimit = 0.5f;
        }
        else {
            _timeLimit = GameDifficulty.EmitterInterval;
        }
    }
	
    protected void Update()
    {
        _w.Run();
    }
}
