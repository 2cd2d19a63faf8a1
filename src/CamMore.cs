/*
 * Fades the more screen in from black as soon as it wakes, and fades it out to black on Close,
 * running both fades as jobs on a Worker stepped by Update. Awake does all setup: it activates the
 * UI layer, stores the static instance, creates the Worker, builds both fades and queues the
 * fade-in, whose completion re-enables input. Each builder picks one of three numbered variants at
 * random, and every variant returns the single 0.25 s fade. Close rebuilds the fade-out before
 * queuing it with the caller's action as completion.
 */
using UnityEngine;
using System;

public class CamMore : MonoBehaviour {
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

    private static CamMore _instance;

    protected void Awake() {
        LayerManager.SetActive(GameLayer.UI);
        _instance = this;
        _w = new Worker();
        _beginFunc = CreateBeginFunction();
        // Built after the begin fade, so CreateEndFunction1 leaves the tint transparent until the
        // fade-in's first step sets it close to opaque.
        _endFunc = CreateEndFunction();
        _beginFuncComplete = () => {
            InputProcessor.On();
        };
        StartJob(_beginFunc, _beginFuncComplete);        
    }

    protected void Update() {
        _w.Run();
    }

    public static CamMore Instance {
        get {
            return _instance;
        }
    }

    private void StartJob(Func<bool> f, System.Action t) {
        _w.AddJob(f, t);
    }

    private Func<bool> CreateEndFunction() {
        // Random.Range with int arguments excludes the upper bound, so it returns 1, 2 or 3 and
        // the default branch is never reached; all three cases build the same fade.
        switch (UnityEngine.Random.Range(1, 4)) {
            case 1: return CreateEndFunction1();
            case 2: return CreateEndFunction2();
            case 3: return CreateEndFunction3();
            default: return CreateEndFunction();
        }
    }

    private Func<bool> CreateEndFunction1() {
        _endTime = 0.0F;
        _endTimeLimit = 0.25F;

        // The child named tint is looked up again each time an end fade is built and cleared to
        // transparent before the fade starts.
        _tint = transform.FindChild("tint").GetComponent<SpriteRenderer>();
        _tint.color = new Color(0.0F, 0.0F, 0.0F, 0.0F);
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

    private Func<bool> CreateEndFunction2() {
        return CreateEndFunction1();
    }

    private Func<bool> CreateEndFunction3() {
        return CreateEndFunction1();
    }

    private Func<bool> CreateBeginFunction() {
        switch (UnityEngine.Random.Range(1, 4)) {
            case 1: return CreateBeginFunction1();
            case 2: return CreateBeginFunction2();
            case 3: return CreateBeginFunction3();
            default: return CreateBeginFunction();
        }
    }

    private Func<bool> CreateBeginFunction1() {
        _beginTime = 0.0F;
        _beginTimeLimit = 0.25F;

        _tint = transform.FindChild("tint").GetComponent<SpriteRenderer>();
        _tint.color = Color.black;
        return () => {
            _beginTime = _beginTime + Time.deltaTime;
            if (_beginTime >= _beginTimeLimit) {
                _tint.color = new Color(0.0F, 0.0F, 0.0F, 0.0F);
                return true;
            }

            _tint.color = new Color(0.0F, 0.0F, 0.0F, (_beginTimeLimit - _beginTime) / _beginTimeLimit);
            return false;
        };
    }

    private Func<bool> CreateBeginFunction2() {
        return CreateBeginFunction1();
    }

    private Func<bool> CreateBeginFunction3() {
        return CreateBeginFunction1();
    }

    public void Close(System.Action action) {
        // Rebuilding here resets the end timer to zero, so each Close runs a full 0.25 s fade that
        // ends at alpha 1.
        _endFunc = CreateEndFunction();
        _endFuncComplete = action;
        StartJob(_endFunc, _endFuncComplete);
    }
}
