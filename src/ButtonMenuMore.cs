/*
 * Click turns input off and plays the button's animation and sound. Clicked closes the menu
 * camera, then switches to the More screen.
 */
using UnityEngine;

public class ButtonMenuMore : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        CamMenu.Instance.Close(() => {
            ScreenManager.SetScreen(GameScreen.More);
        });
    }
}
