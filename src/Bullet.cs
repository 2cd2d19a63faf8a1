/*
 * Moves a pooled projectile straight up at a fixed speed while spinning it, and deactivates it on
 * contact. A pool hands it out through Reuse, which places it at the player's position, and treats
 * it as free while it is inactive.
 */
using UnityEngine;

public class Bullet : MonoBehaviour, IPoolable {

    private float _speed = 20;
    private float _rotationSpeed = 90;

    protected void Start()
    {
    }
    
    protected void Update()
    {
        // Only y changes: at 20 units per second and 60 frames per second it rises about 0.33
        // units each frame.
        transform.position = new Vector3(this.transform.position.x, this.transform.position.y + Time.deltaTime * _speed, this.transform.position.z);
        transform.Rotate(0,0,Time.deltaTime * _rotationSpeed);
    }
    
    public void Reuse(GameObject go) {
        go.transform.position = Player.GetPosition();
        go.SetActive(true);
    }
    
    public bool CanUse(GameObject go) {
        return (!go.activeInHierarchy);
    }

    public void Free(GameObject go) {
        go.SetActive(false);
    }
    
    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.name == "bullet_destructor") {
            Free(this.gameObject);
        }
        if (collision.tag == "enemy") {
            Free(this.gameObject);
        }
        if (collision.tag == "friend") {
            Free(this.gameObject);
        }
    }

    /// <summary>
    /// Spin sign and x-scale sign are switched together: rotateLeft gives -360 degrees per second
    /// with positive x scale, otherwise +360 with the sprite mirrored.
    /// </summary>
    public void SetRotation(bool rotateLeft) {
        if (rotateLeft) {
            _rotationSpeed = -360.0f;
            this.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
        }
        else {
            _rotationSpeed = 360.0f;
            this.transform.localScale = new Vector3(-0.2f, 0.2f, 1.0f);
        }
    }
}
