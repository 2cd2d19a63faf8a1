/*
 * Share button on the result screen. Click locks input and plays the click feedback, and Clicked
 * shares the score and switches input back on.
 */
using UnityEngine;

public class ButtonResultShare : MonoBehaviour, IButton {
    public void Click() {
        InputProcessor.Off();
        GetComponent<Animator>().SetTrigger("click");
        GetComponent<AudioSource>().Play();
    }

    public void Clicked() {
        GM.Instance.PluginShareScore();
        InputProcessor.On();
    }
}
