/*
 * Switches input off as soon as the loading scene's camera object wakes.
 */
using UnityEngine;

public class CamLoad : MonoBehaviour {
    protected void Awake() {
        InputProcessor.Off();
    }
}
