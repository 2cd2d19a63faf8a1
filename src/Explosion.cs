/*
 * One-shot explosion launcher. Reuse takes four ExplosionPart objects from their pool, activates
 * itself, and places each part at one corner around its own position. It tints each part with the
 * stored color set, throws it outward with random force and spin, and then frees itself in the
 * same call. The parts then live on their own timers.
 */
using System;
using UnityEngine;

public class Explosion : MonoBehaviour, IPoolable {

    private GameObject _p1;
    private GameObject _p2;
    private GameObject _p3;
    private GameObject _p4;
    private ColorSet _colorSet;

    /// <summary>
    /// Precondition: SetColorSet must have been called before Reuse, because every part reads
    /// _colorSet here.
    /// </summary>
    private void Explode() {

        // Init restarts the part's timer and job before it is launched.
        _p1.GetComponent<ExplosionPart>().Init();
        // Corner offsets are ±0.25 on both axes: p1 is up-left, p2 up-right, p3 down-left and p4
        // down-right.
        _p1.transform.position = new Vector3(transform.position.x - 0.25f, transform.position.y + 0.25f, transform.position.z);
        _p1.GetComponent<ExplosionPart>().SetColorId(_colorSet.Id);
        _p1.GetComponent<SpriteRenderer>().color = _colorSet.Color2;
        // The body must be dynamic before forces are applied, since ExplosionPart.Free leaves it
        // kinematic.
        _p1.GetComponent<Rigidbody2D>().isKinematic = false;
        // Upper parts fly steeply upward, with x from 50 to 80 outward and y from 150 to 200. The
        // lower parts below get a flatter 60 to 100 on both axes.
        _p1.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-80f, -50f), UnityEngine.Random.Range(150f, 200f)));
        // Left parts spin with positive torque from 5 to 10 and right parts with negative torque
        // from -10 to -5. Each torque is also stored on the part for its later blast.
        float torque = UnityEngine.Random.Range(5f, 10f);
        _p1.GetComponent<Rigidbody2D>().AddTorque(torque, ForceMode2D.Impulse);
        _p1.GetComponent<ExplosionPart>().SetTorque(torque);

        _p2.GetComponent<ExplosionPart>().Init();
        _p2.transform.position = new Vector3(transform.position.x + 0.25f, transform.position.y + 0.25f, transform.position.z);
        _p2.GetComponent<ExplosionPart>().SetColorId(_colorSet.Id);
        _p2.GetComponent<SpriteRenderer>().color = _colorSet.Color2;
        _p2.GetComponent<Rigidbody2D>().isKinematic = false;
        _p2.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(50f, 80f), UnityEngine.Random.Range(150f, 200f)));
        torque = UnityEngine.Random.Range(-10f, -5f);
        _p2.GetComponent<Rigidbody2D>().AddTorque(torque, ForceMode2D.Impulse);
        _p2.GetComponent<ExplosionPart>().SetTorque(torque);

        _p3.GetComponent<ExplosionPart>().Init();
        _p3.transform.position = new Vector3(transform.position.x - 0.25f, transform.position.y - 0.25f, transform.position.z);
        _p3.GetComponent<ExplosionPart>().SetColorId(_colorSet.Id);
        _p3.GetComponent<SpriteRenderer>().color = _colorSet.Color2;
        _p3.GetComponent<Rigidbody2D>().isKinematic = false;
        _p3.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-100f, -60f), UnityEngine.Random.Range(60f, 100f)));
        torque = UnityEngine.Random.Range(5f, 10f);
        _p3.GetComponent<Rigidbody2D>().AddTorque(torque, ForceMode2D.Impulse);
        _p3.GetComponent<ExplosionPart>().SetTorque(torque);

        _p4.GetComponent<ExplosionPart>().Init();
        _p4.transform.position = new Vector3(transform.position.x + 0.25f, transform.position.y - 0.25f, transform.position.z);
        _p4.GetComponent<ExplosionPart>().SetColorId(_colorSet.Id);
        _p4.GetComponent<SpriteRenderer>().color = _colorSet.Color2;
        _p4.GetComponent<Rigidbody2D>().isKinematic = false;
        _p4.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(60f, 100f), UnityEngine.Random.Range(60f, 100f)));
        torque = UnityEngine.Random.Range(-10f, -5f);
        _p4.GetComponent<Rigidbody2D>().AddTorque(torque, ForceMode2D.Impulse);
        _p4.GetComponent<ExplosionPart>().SetTorque(torque);
    }

    public void Reuse(GameObject go) {
        if (this.gameObject != go) {
            go.GetComponent<Explosion>().Reuse(go);
        }
        else {

            // Four parts are taken per explosion, so the part pool is drawn on four times for each
            // enemy kill.
            _p1 = GamePool.ExplosionPart.ReleaseObject();
            _p2 = GamePool.ExplosionPart.ReleaseObject();
            _p3 = GamePool.ExplosionPart.ReleaseObject();
            _p4 = GamePool.ExplosionPart.ReleaseObject();

            this.gameObject.SetActive(true);
            Explode();
            // The explosion object is active only during this call; freeing it at once makes it
            // available again right away.
            Free(this.gameObject);
        }
    }

    public bool CanUse(GameObject go) {
        return (!go.activeInHierarchy);
    }

    public void Free(GameObject go) {
        if (this.gameObject != go) {
            go.GetComponent<Explosion>().Free(go);   
        }
        else {
            this.gameObject.SetActive(false);   
        }
    }

    public void SetColorSet(int id) {
        _colorSet = ColorSet.GetColor(id);
    }
}
