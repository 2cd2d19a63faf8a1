/*
 * No button of the exit popup. Click locks input and plays the click feedback, and Clicked only
 * closes the popup.
 */
using UnityEngine;

public class ButtonPopupExitNo : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        ExitPopUp.Instance.Close();
    }
}
