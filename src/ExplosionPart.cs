/*
 * Pooled debris piece with a random lifetime. A Worker job adds frame time until a limit between
 * 0.3 and 2 seconds is reached. Its completion action then frees the part. Freeing spawns a round
 * or cross blast at the part's position and resets the part's body and rotation for the next use.
 */
using System;
using UnityEngine;

public class ExplosionPart : MonoBehaviour, IPoolable {

    private Quaternion _originalRotation;
    private float _time = 0.0f;
    private float _timeLimit = 0.0f;
    private int _colorid;
    private Func<bool> _jobTime;
    private Action _jobTimeCompleted;
    private Worker _w;
    private bool _calledByPool = true;
    private float _torque;

    public ExplosionPart() {
    }

    protected void Awake() {
        InitWorker();
        // The rotation at Awake is kept as the reference restored on every Free.
        _originalRotation = transform.rotation;
    }

    /// <summary>
    /// The worker is created once and cleared afterwards, and the two delegates are built only
    /// once. Repeated Init calls therefore leave exactly one timer job.
    /// </summary>
    private void InitWorker() {
        if (_w == null) {
            _w = new Worker();   
        }
        else {
            _w.ClearJobs();
        }
        
        if (_jobTime == null) {
            _jobTime = () => {
                _time += Time.deltaTime;
                if (_time >= _timeLimit) {
                    return true;
                }
                return false;
            };
        }

        if (_jobTimeCompleted == null) {
            _jobTimeCompleted = () => {
                Free(this.gameObject);
            };
        } 
    }

    protected void Update() {
        // Only active parts advance their timers.
        if (gameObject.activeInHierarchy) {
            _w.Run();
        }
    }

    public void Init() {

        InitWorker();
        
        _time = 0;
        // Each launch draws a new lifetime, so parts from one explosion vanish at different times.
        _timeLimit = UnityEngine.Random.Range(0.3f, 2f);

        _w.AddJob(new Job(_jobTime, _jobTimeCompleted));
    }
    
    public void Reuse(GameObject go) {
        if (gameObject != go) {
            go.GetComponent<ExplosionPart>().Reuse(go);
        }
        else {
            // From the first Reuse on, blasts created by this part have their animation enabled.
            // Before that, a Free creates them without it.
            _calledByPool = false;
            gameObject.SetActive(true);
            Init();
        }
    }

    public bool CanUse(GameObject go) {
        return (!go.activeInHierarchy);
    }

    public void Free(GameObject go) {
        if (gameObject != go) {
            go.GetComponent<ExplosionPart>().Free(go);
        }
        else {
            // Every Free, including frees done by the pool itself, releases one blast before the
            // part is hidden.
            CreateBlast();
            GetComponent<Rigidbody2D>().isKinematic = true;
            transform.rotation = _originalRotation;
            gameObject.SetActive(false);
        }
    }

    private void CreateBlast() {
        // The float range is 0 to 101, so values below 50 choose a round blast, about 50 times in
        // 101.
        float random = UnityEngine.Random.Range(0f, 101f);
        if (random < 50) {
            CreateRoundBlast();
        }
        else {
            CreateCrossBlast();    
        }
    }

    private void CreateCrossBlast() {
        GamePool.CrossExplosion.ReleaseObject((x) => {
            x.transform.position = transform.position;
            if (!_calledByPool) {
                x.GetComponent<CrossExplosion>().EnableAnimation();
            }
            x.GetComponent<CrossExplosion>().SetColor(_colorid);
            x.GetComponent<Rigidbody2D>().isKinematic = false;
            // The cross blast takes this part's current velocity and stored torque, so it
            // continues the part's motion.
            x.GetComponent<CrossExplosion>().SetVelocity(GetComponent<Rigidbody2D>().velocity);
            x.GetComponent<CrossExplosion>().SetTorque(_torque);
        });
    }

    private void CreateRoundBlast() {
        GamePool.RoundExplosion.ReleaseObject((x) => {
            x.transform.position = transform.position;
            if (!_calledByPool) {
                x.GetComponent<RoundExplosion>().EnableAnimation();
            }
            x.GetComponent<RoundExplosion>().SetColor(_colorid);
        });
    }

    public void SetColorId(int id) {
        _colorid = id;
    }

    public void SetTorque(float torque) {
        this._torque = torque;
    }
}
