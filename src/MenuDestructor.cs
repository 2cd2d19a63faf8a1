/*
 * Frees friends and enemies that touch this trigger, matched by tag.
 */
using UnityEngine;

public class MenuDestructor : MonoBehaviour {

    public MenuDestructor() {
    }
    
    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "friend") {
        	// The object goes back to its pool by deactivation.
        	collision.gameObject.GetComponent<Friend>().Free(collision.gameObject);
        }
        if (collision.tag == "enemy") {
        	collision.gameObject.GetComponent<Enemy>().Free(collision.gameObject);
        }
    }
}
