/*
 * Tints the sprite with a random color set's Color2 when created.
 */
using UnityEngine;

public class NinjaTutorial : MonoBehaviour {

    public NinjaTutorial() {
    }
    

    protected void Awake() {
        GetComponent<SpriteRenderer>().color = ColorSet.GetRandomColor().Color2;
    }
}
