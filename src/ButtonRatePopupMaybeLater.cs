/*
 * Maybe-later button of the rate popup. Once the popup closes, the session countdown is set to
 * twice its limit, so CamResult offers the popup again only after twice as many game starts.
 */
using UnityEngine;

public class ButtonRatePopupMaybeLater : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        RatePopup.Instance.Close(() => {
            GameSettings.RateSessionCount = GameSettings.RateSessionCountLimit * 2;
        });
    }
}
