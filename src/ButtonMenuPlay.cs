/*
 * Play button on the menu. Click locks input, fires the click animation trigger and plays its
 * sound. Clicked fades the menu out, then opens the tutorial once in Auto mode while
 * AutoShowTutorial is set (clearing it), and otherwise opens the game.
 */
using UnityEngine;

public class ButtonMenuPlay : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        CamMenu.Instance.Close(() => {
            if (GameSettings.AutoShowTutorial) {
                GameSettings.AutoShowTutorial = false;
                CamTutorial.Mode = TutorialMode.Auto;
                ScreenManager.SetScreen(GameScreen.Tutorial);
            }
            else {
                ScreenManager.SetScreen(GameScreen.Game);
            }
        });
    }
}
