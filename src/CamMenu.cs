/*
 * Fades the menu in from black and out to black through jobs on a Worker stepped by Update, and
 * holds the exit popup hooks. Awake sets the static instance and the Worker before Start builds
 * the fades. Start also switches to the load screen when no game_manager object exists, queues a
 * five-frame wait followed by a ShareObject capture whose callback calls Show, and starts the
 * music. The fade-in's completion re-enables input. Close stores the caller's action as the
 * fade-out completion.
 */
using UnityEngine;
using System;

public class CamMenu : MonoBehaviour {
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

    private static CamMenu _instance;

    public GameObject exit_popup;
    private System.Action _popupExitAction;

    private int _frames;

    public CamMenu() {
    }

    protected void Update() {
        _w.Run();
    }

    protected void Start() {
        _tint = transform.FindChild("tint").GetComponent<SpriteRenderer>();
        _beginFunc = CreateBeginFunction();
        _endFunc = CreateEndFunction();
        _beginFuncComplete = () => {
            InputProcessor.On();
        };

        // When no object named game_manager is found, this switches to the load screen, but the
        // rest of Start still runs afterwards.
        if (GameObject.Find("game_manager") == null) {
            ScreenManager.SetScreen(GameScreen.Load);
        }

        AddStartJob();

        SoundManager.PlayMusic();
    }

    protected void Awake() {
        _instance = this;
        _w = new Worker();
    }

    private void AddStartJob() {
        _frames = 0;
        // Counts five Update calls, then asks ShareObject to capture and returns true; the fade-in
        // starts only from the capture callback, not from this job.
        Func<bool> f = () => {
            if (_frames < 5) {
                _frames++;
            }
            else {
                ShareObject.Instance.Capture(() => {
                    Show();
                });
                return true;
            }
            return false;
        };
        _w.AddJob(f);
    }

    public static CamMenu Instance {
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
        _beginTimeLimit = 0.3F;
        return () => {
            // Alpha goes from 1 to 0 over the 0.3 s limit; for example, at 0.15 s it is (0.3 -
            // 0.15) / 0.3 = 0.5.
            _beginTime = _beginTime + Time.deltaTime;
            if (_beginTime >= _beginTimeLimit) {
                _tint.color = new Color(0.0F, 0.0F, 0.0F, 0.0F);
                return true;
            }

            _tint.color = new Color(0.0F, 0.0F, 0.0F, (_beginTimeLimit - _beginTime) / _beginTimeLimit);
            return false;
        };
    }

    public void ShowExitPopUp() {
        exit_popup.SetActive(true);
    }

    /// <summary>
    /// Does nothing until SetPopUpCloseAction stores an action; the stored action is kept after it
    /// runs, so a later call runs it again.
    /// </summary>
    public void ClosePopUp() {
        if (_popupExitAction != null) {
            _popupExitAction();
        }
    }

    public void SetPopUpCloseAction(System.Action action) {
        _popupExitAction = action;
    }

    public void Close(System.Action action) {
        _endFuncComplete = action;
        StartJob(_endFunc, _endFuncComplete);
    }

    /*
     * called from within
     */
    public void Show() {
        // Resetting the timer and limit here lets the closure built in Start begin again from full
        // black on every Show.
        _beginTime = 0.0F;
        _beginTimeLimit = 0.3F;
        StartJob(_beginFunc, _beginFuncComplete);
    }
}
