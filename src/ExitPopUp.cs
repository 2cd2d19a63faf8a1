/*
 * Pop-up driven by its animator, with input disabled during each transition. Enabling it shows it,
 * and a completion callback re-enables input and registers Close with the camera menu. Closing
 * triggers the close animation. CloseComplete then hides it, returns to the UI layer, re-enables
 * input and runs any action passed to Close.
 */
using System;
using UnityEngine;

public class ExitPopUp : MonoBehaviour {

    private Action _a;
    private static ExitPopUp _instance;

    public static ExitPopUp Instance {
        get { return _instance; } 
    }

    private void Start() {
        
    }

    public void OnEnable() {
        // The static instance is set on each enable, so it refers to the last pop-up shown.
        _instance = this;
        Show();
    }

    public void Show() {
        // Clears any pending close action, so an action stored before a new Show is dropped.
        _a = null;
        InputProcessor.Off();
        SoundManager.PlayPopup();
        LayerManager.SetActive(GameLayer.PopUp);
        GetComponent<Animator>().SetTrigger("show");
    }
    
    public void ShowComplete() {
        
        // Jumps straight to the resting state after the show transition.
        GetComponent<Animator>().Play("popup_stay");
        InputProcessor.On();
        CamMenu.Instance.SetPopUpCloseAction(() => {
            Close();
        });
    }

    public void Close() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("close");
    }  
    
    /// <summary>
    /// The action runs only after CloseComplete, not when the close starts.
    /// </summary>
    public void Close(Action a) {
        _a = a;
        Close();
    }

    public void CloseComplete() {
        gameObject.SetActive(false);
        LayerManager.SetActive(GameLayer.UI);
        InputProcessor.On();
        if (_a != null) {
            _a();
        }
    }

}
