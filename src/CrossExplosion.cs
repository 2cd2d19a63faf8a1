/*
 * Pooled blast effect made of two crossed sprites. ExplosionPart sets its color, velocity, torque
 * and optionally enables animation through the release callback. Reuse then activates it and, only
 * when animation is enabled, triggers the blast, gives it physics motion and schedules its own
 * release a quarter second later.
 */
using UnityEngine;

public class CrossExplosion : MonoBehaviour, IPoolable {

    private bool _needPlayAnimation = false;
    private float _torque;
    private Vector2 _velocity;

    public void Reuse(GameObject go) {
        // Reuse and Free forward to the CrossExplosion on the given object, so any instance can be
        // used to act on another.
        if (this.gameObject != go) {
            go.GetComponent<CrossExplosion>().Reuse(go);
        }
        else {
            gameObject.SetActive(true);
            if (_needPlayAnimation) {
                GetComponent<Animator>().SetTrigger("blast");
                GetComponent<Rigidbody2D>().isKinematic = false;
                GetComponent<Rigidbody2D>().velocity = _velocity;
                GetComponent<Rigidbody2D>().AddTorque(_torque, ForceMode2D.Impulse);
                // Invoke looks the method up by name, so renaming FreeGameObject silently stops
                // the delayed release.
                Invoke("FreeGameObject", 0.25f);
            }
        }
    }

    public void FreeGameObject() {
        Free(gameObject);
    }

    /// <summary>
    /// Sound plays only for animated blasts, matching the check in Reuse.
    /// </summary>
    public void PlayLaserSound() {
        if (_needPlayAnimation) {
            SoundManager.PlayLaser();
        }
    }

    public bool CanUse(GameObject go) {
        return (!go.activeInHierarchy);
    }

    public void Free(GameObject go) {
        if (this.gameObject != go) {
            go.GetComponent<CrossExplosion>().Free(go);
        }
        else {
            // Restoring kinematic mode stops physics motion carried over into the next use.
            GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.SetActive(false);
        }
    }

    public void EnableAnimation() {
        // Nothing in this class sets the flag back to false, so once enabled it stays on for later
        // reuses of this object.
        _needPlayAnimation = true;
    }

    public void SetColor(int id) {
        // Both child sprites take Color1 of the set with this id.
        transform.FindChild("vertical").GetComponent<SpriteRenderer>().color = ColorSet.GetColor(id).Color1;
        transform.FindChild("horizontal").GetComponent<SpriteRenderer>().color = ColorSet.GetColor(id).Color1;
    }

    public void SetTorque(float torque) {
        this._torque = torque;
    }

    public void SetVelocity(Vector2 velocity) {
        this._velocity = velocity;
    }
}
