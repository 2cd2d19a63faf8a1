/*
 * Replay button on the result screen. Click locks input with click feedback, and Clicked fades the
 * result screen out and then starts the game screen.
 */
using UnityEngine;

public class ButtonResultReplay : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        CamResult.Instance.Close(() => {
            ScreenManager.SetScreen(GameScreen.Game);
        });
    }
}
