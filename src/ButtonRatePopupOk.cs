/*
 * Ok button of the rate popup. After closing, an online player goes to the rating plugin and the
 * popup is disabled. Offline, the countdown restarts at its limit and a no-internet toast shows.
 */
using UnityEngine;

public class ButtonRatePopupOk : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        RatePopup.Instance.Close(() => {
            if (GM.Instance.IsOnline) {
                GM.Instance.PluginRate();
                GameSettings.RateShowAlowed = false;
            }
            else {
                GameSettings.RateSessionCount = GameSettings.RateSessionCountLimit;
                GM.Instance.Toast(Strings.Get(StringValues.toast_no_internet));
            }
        });
    }
}
