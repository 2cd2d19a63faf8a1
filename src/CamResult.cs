/*
 * Shows the result screen: it writes the current and high scores, decides whether the rate popup
 * is due, and submits the score. It fades in from black ten frames after Start and fades out to
 * black on Close, with both fades run as jobs on a Worker stepped by Update. When the fade-in
 * completes, it shows the rate popup, or a loaded ad, or simply re-enables input. It also keeps
 * the popup close hooks that the popup code calls back into.
 */
using UnityEngine;
using System;

public class CamResult : MonoBehaviour {
    /// <summary>
    /// Filled once in Start from Score.Current and the stored high score.
    /// </summary>
    public TextMesh _score;
    public TextMesh _highScore;

    private static CamResult _instance;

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

    public GameObject _ratePopUp;

    protected void Start() {
        _tint = transform.FindChild("tint").GetComponent<SpriteRenderer>();
        _score.text = Score.Current.ToString();
        _highScore.text = GameSettings.HighScore.ToString();
        CheckRatePopUp();

        _beginFunc = CreateBeginFunction();
        _endFunc = CreateEndFunction();
        _beginFuncComplete = () => {
            
            // If the rate popup is shown, input stays off here; only the ad branch and the plain
            // branch switch it back on.
            if (_ratePopupWantsToShow) {
                ShowRatePopUp();
            }
            else if (AdService.Instance.LoadedAndCanShow) {
                Action onAdClosed = () => {
                    InputProcessor.On();
                };
                // When ShowAd returns false, input is restored right here instead of waiting for
                // onAdClosed.
                if (!AdService.Instance.ShowAd(onAdClosed)) {
                    InputProcessor.On();
                }
            }
            else {
                InputProcessor.On();                
            }

        };
        LayerManager.SetActive(GameLayer.UI);

        AddStartJob();

        PlayService.Instance.SubmitScore(false);
    }

    /// <summary>
    /// Sets the flag only if rating is still allowed and the countdown, lowered once in each
    /// CamGame Start, is at or below zero. For example, a counter of 2 becomes 0 after two game
    /// starts, so the second result screen offers the popup.
    /// </summary>
    private void CheckRatePopUp() {
        _ratePopupWantsToShow = false;
        if (GameSettings.RateShowAlowed) {
            if (GameSettings.RateSessionCount <= 0) {
                _ratePopupWantsToShow = true;
            }
        }
    }

    protected void Awake() {
        // Input stays off from Awake until the fade-in completion handler decides to turn it back
        // on.
        InputProcessor.Off();
        _instance = this;
        _w = new Worker();
    }

    // using frames instead of duration for precision
    private int _frames;
    private void AddStartJob() {
        _frames = 0;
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

    protected void Update() {
        _w.Run();
    }

    public static CamResult Instance {
        get {
            return _instance;
        }
    }

    public void Close(System.Action action) {
        // Rebuilding resets the end timer and looks up the tint again, so every Close runs a full
        // 0.25 s fade to black.
        _endFunc = CreateEndFunction();
        _endFuncComplete = action;
        StartJob(_endFunc, _endFuncComplete);
    }

    private Func<bool> CreateBeginFunction() {
        // Range(1, 4) yields 1, 2 or 3, and every case builds the same fade, so the default branch
        // is never taken.
        switch (UnityEngine.Random.Range(1, 4)) {
        case 1: return CreateBeginFunction1();
        case 2: return CreateBeginFunction2();
        case 3: return CreateBeginFunction3();
        default: return CreateBeginFunction();
        }
    }

    private Func<bool> CreateBeginFunction1() {
        // Unlike the end builder, this sets no timer values; it relies on Show setting _beginTime
        // to 0 and _beginTimeLimit to 0.3 before the job runs.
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

    private Func<bool> CreateEndFunction() {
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

        _tint = transform.FindChild("tint").GetComponent<SpriteRenderer>();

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

    private void StartJob(Func<bool> f, System.Action t) {
        _w.AddJob(f, t);
    }

    public void Show() {
        _beginTime = 0.0F;
        _beginTimeLimit = 0.3F;
        StartJob(_beginFunc, _beginFuncComplete);
    }

    private bool _ratePopupWantsToShow;

    public void ShowRatePopUp() {
        _ratePopUp.SetActive(true);
    }

    private Action _popupExitAction;

    public void ClosePopUp() {
        if (_popupExitAction != null) {
            _popupExitAction();
        }
    }

    public void SetPopUpCloseAction(System.Action action) {
        _popupExitAction = action;
    }

    private Action _popupOnCloseAction;

    public void ClearPopupOnCloseAction() {
        _popupOnCloseAction = null;
    }

    public void RegisterPopupOnCloseAction(System.Action a) {
        // A null argument is ignored and does not clear the stored action; ClearPopupOnCloseAction
        // does that.
        if (a != null) {
            _popupOnCloseAction = a;
        }
    }

    public void CallPopupOnCloseAction() {
        if (_popupOnCloseAction != null) {
            // The action runs later from a Worker job during Update instead of inside this call,
            // and the field is read only when that job runs.
            Func<bool> f = () => {
                _popupOnCloseAction();
                return true;
            };
            _w.AddJob(f);
        }
    }
}
