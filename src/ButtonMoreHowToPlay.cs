/*
 * How-to-play button. Click locks input with click feedback, and Clicked fades the more screen
 * out, then opens the tutorial in FromMore mode so its back button is not hidden.
 */
using UnityEngine;

public class ButtonMoreHowToPlay : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        CamMore.Instance.Close(() => {
            CamTutorial.Mode = TutorialMode.FromMore;
            ScreenManager.SetScreen(GameScreen.Tutorial);
        });
    }
}
