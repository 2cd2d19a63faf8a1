/*
 * Back button of the tutorial. Clicked fades the tutorial out and then shows the more screen,
 * whichever mode opened the tutorial.
 */
using UnityEngine;

public class ButtonTutorialBack : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        CamTutorial.Instance.Close(()=> {
            ScreenManager.SetScreen(GameScreen.More);
        });
    }
}
