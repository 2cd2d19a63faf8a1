/*
 * Shows the tutorial screen, with a fade-in that starts in Awake and a fade to black on Close,
 * both run as jobs on a Worker stepped by Update. Awake activates the UI layer, stores the static
 * instance, creates the Worker, builds both fades and queues the fade-in, whose completion
 * re-enables input. Start then lays out the screen from the static Mode, which callers set before
 * they switch to this screen. Close reuses the fade-out built in Awake and passes the caller's
 * action along as its completion.
 */
using UnityEngine;
using System;

public class CamTutorial : MonoBehaviour {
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

    private static CamTutorial _instance;

    /// <summary>
    /// Set to Auto by the menu play button and to FromMore by the more screen's how-to-play button
    /// before switching here; Start reads it.
    /// </summary>
    public static TutorialMode Mode = TutorialMode.Auto;

    public GameObject _button_back;
    public GameObject _button_play;
    public GameObject _tutorial;

    protected void Start() {
        // In Auto mode the back button is hidden and the tutorial is placed at y 2. Any other mode
        // leaves the button untouched and places the tutorial at y 3.
        if (Mode == TutorialMode.Auto) {
            _button_back.SetActive(false);
            _tutorial.transform.position = new Vector3(0.0F, 2.0F, 0.0F);
        }
        else {
            _tutorial.transform.position = new Vector3(0.0F, 3.0F, 0.0F);
        }
    }

    protected void Awake() {
        LayerManager.SetActive(GameLayer.UI);
        _instance = this;
        _w = new Worker();
        _beginFunc = CreateBeginFunction();
        // Built after the begin fade, so the end builder sets the tint transparent before the
        // fade-in's first step makes it nearly opaque.
        _endFunc = CreateEndFunction();
        _beginFuncComplete = () => {
            InputProcessor.On();
        };
        StartJob(_beginFunc, _beginFuncComplete);
    }

    protected void Update() {
        _w.Run();
    }

    public static CamTutorial Instance {
        get {
            return _instance;
        }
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

    private Func<bool> CreateBeginFunction() {
        return CreateBeginFunction1();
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

    public void Close(System.Action action) {
        // Queues the fade to black built in Awake, with the caller's action passed to the Worker
        // as that job's completion.
        _endFuncComplete = action;
        StartJob(_endFunc, _endFuncComplete);
    }
}
