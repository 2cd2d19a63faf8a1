/*
 * Rate button. Click locks input with click feedback, and Clicked calls the rating plugin and
 * switches input back on.
 */
using UnityEngine;

public class ButtonMoreRate : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        GM.Instance.PluginRate();
        InputProcessor.On();
    }
}
