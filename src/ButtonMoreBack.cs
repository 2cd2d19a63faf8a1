/*
 * Back button on the more screen. Click locks input and plays the click feedback, and Clicked
 * fades that screen out and then shows the menu.
 */
using UnityEngine;

public class ButtonMoreBack : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        CamMore.Instance.Close(() => {
            ScreenManager.SetScreen(GameScreen.Menu);
        });
    }
}
