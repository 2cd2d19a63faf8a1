/*
 * Play button of the tutorial. Click locks input with click feedback, and Clicked fades the
 * tutorial out and then starts the game screen.
 */
using UnityEngine;

public class ButtonTutorialPlay : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        CamTutorial.Instance.Close(() => {
            ScreenManager.SetScreen(GameScreen.Game);
        });
    }
}
