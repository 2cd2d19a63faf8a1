/*
 * Highscores button on the result screen. Click locks input with click feedback, and Clicked opens
 * the leaderboard when online or shows a no-internet toast, then re-enables input in both cases.
 */
using UnityEngine;

public class ButtonResultHighscores : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        if (GM.Instance.IsOnline) {
            PlayService.Instance.ShowLeaderBoard();
        }
        else {
            GM.Instance.Toast(Strings.Get(StringValues.toast_no_internet));
        }
        InputProcessor.On();
    }
}
