/*
 * Tell-friends button. Click locks input and plays the click animation and sound, and Clicked
 * starts game sharing and switches input back on.
 */
using UnityEngine;

public class ButtonMenuTellFriends : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        GM.Instance.PluginShareGame();
        InputProcessor.On();
    }
}
