/*
 * Yes button of the exit popup. Clicked closes the popup, then fades the menu out, and only when
 * both closes finish does it set the exit flag and quit.
 */
using UnityEngine;

public class ButtonPopupExitYes : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        ExitPopUp.Instance.Close(() => {
            CamMenu.Instance.Close( () => {
                GM.Instance.SetExitFlag();
                GM.Instance.PluginQuit();
            });
        });
    }
}
