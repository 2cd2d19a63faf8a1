/*
 * Fades the game scene in from a black tint and out to black, running each fade as a job on a
 * Worker that Update steps every frame. Awake sets the static instance and creates the Worker
 * before Start uses it. Start marks the game not running, refreshes the ad service, builds both
 * fade closures, and queues a job that waits ten frames before Show. When the fade-in completes,
 * the default layer becomes active, input comes back on and the game is marked running; Close
 * swaps in a new end callback and queues the fade-out.
 */
using UnityEngine;
using System;

public class CamGame : MonoBehaviour {
    private Worker _w;
    private Func<bool> _beginFunc;
    private Func<bool> _endFunc;
    private System.Action _beginFuncComplete;
    private System.Action _endFuncComplete;

    private float _beginTime;
    private float _beginTimeLimit;
    private SpriteRenderer _tint;

    private float _endTime;
    private float _endTimeLimit;
    
    private static CamGame _instance;

    public static CamGame Instance {
        get {
            return _instance;
        }
    }

    protected void Start() {
        GameState.IsRunning = false;
        // Every game start lowers this counter, and CamResult offers the rate popup once it
        // reaches zero or below.
        GameSettings.RateSessionCount--;

        AdService.Instance.UpdateCount();
        AdService.Instance.LoadAd();

        _tint = transform.FindChild("tint").GetComponent<SpriteRenderer>();
        _beginFunc = CreateBeginFunction();
        _endFunc = CreateEndFunction();
        _beginFuncComplete = () => {
            LayerManager.SetActive(GameLayer.Default);
            InputProcessor.On();
            GameState.IsRunning = true;
        };
        _endFuncComplete = () => {
        };

        AddStartJob();
    }

    // using frames instead of duration for precision
    private int _frames;
    private void AddStartJob() {
        _frames = 0;
        // For the first ten Update calls this only counts and returns false; on the eleventh it
        // starts the fade-in and returns true.
        Func<bool> f = () => {
            if (_frames < 10) {
                _frames++;
            }
            else {
                Show();
                return true;
            }
            return false;
        };
        _w.AddJob(f);
    }

    protected void Awake() {
        _instance = this;
        _w = new Worker();
    }

    protected void Update() {
        _w.Run();
    }

    private void StartJob(Func<bool> f, System.Action t) {
        _w.AddJob(f, t);
    }

    private Func<bool> CreateEndFunction() {
        return CreateEndFunction1();
    }

    private Func<bool> CreateEndFunction1() {
        _endTime = 0.0F;
        _endTimeLimit = 0.25F;

        // Alpha rises linearly with elapsed time. For example, after 0.1 s of the 0.25 s limit it
        // is 0.4, and at or past the limit it is set to exactly 1.
        return () => {
            _endTime = _endTime + Time.deltaTime;
            if (_endTime >= _endTimeLimit) {
                _tint.color = new Color(0.0F, 0.0F, 0.0F, 1.0F);
                return true;
            }

            _tint.color = new Color(0.0F, 0.0F, 0.0F, _endTime / _endTimeLimit);
            return false;
        };
    }

    private Func<bool> CreateBeginFunction() {
        return CreateBeginFunction1();
    }

    private Func<bool> CreateBeginFunction1() {
        _beginTime = 0.0F;
        _beginTimeLimit = 0.25F;

        return () => {
            _beginTime = _beginTime + Time.deltaTime;
            if (_beginTime >= _beginTimeLimit) {
                _tint.color = new Color(0.0F, 0.0F, 0.0F, 0.0F);
                return true;
            }

            // Alpha falls from 1 to 0 over 0.25 s; for example, at 0.05 s it is (0.25 - 0.05) /
            // 0.25 = 0.8.
            _tint.color = new Color(0.0F, 0.0F, 0.0F, (_beginTimeLimit - _beginTime) / _beginTimeLimit);
            return false;
        };
    }

    public void Close(System.Action action) {
        _endFuncComplete = action;
        StartJob(_endFunc, _endFuncComplete);
    }

    /*
     * called from within
     */
    public void Show() {
        StartJob(_beginFunc, _beginFuncComplete);
    }
}
