/*
 * Receives 2D trigger contacts and tests each collider for the bullet tag.
 */
using UnityEngine;

public class BulletDestructor : MonoBehaviour {

    public BulletDestructor() {
    }
    
    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "bullet") {
        }
    }
}
