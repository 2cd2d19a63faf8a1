/*
 * No button of the rate popup. Once the popup closes, RateShowAlowed is turned off, so CamResult's
 * check stops offering the popup while that flag stays false.
 */
using UnityEngine;

public class ButtonRatePopupNo : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        RatePopup.Instance.Close(() => {
            GameSettings.RateShowAlowed = false;
        });
    }
}
