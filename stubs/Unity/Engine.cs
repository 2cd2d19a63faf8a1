/*
 * Stand-in for the Unity engine's object model and frame loop (UnityEngine): objects, game objects,
 * transforms and behaviours with Unity's lifecycle, plus the Host class through which a host (the
 * example, a test) builds scenes and drives frames. It renders nothing and simulates no physics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // as Unity: == and bool see a destroyed object as null
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        internal virtual bool Dead { get { return _destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.Dead, bn = b is null || b.Dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object o) { Host.PendingDestroy.Add(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component).gameObject;
            go.keep = true;
        }

        /// <summary>
        /// Only GameObject originals work here. A component original gives a null cast and a failed
        /// copy, whereas Unity clones the component's object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = Host.Copy(original as GameObject, null);
            Host.Sync(copy);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, live;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (live) Host.Sync(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Unlike Unity, which runs Awake and OnEnable at once on an active object, this stub runs
        /// neither here. An object that is not yet live gets them at the next Frame. A component
        /// added to an object that is already live gets Start and Update but no Awake or OnEnable,
        /// unless the object is later reactivated or reparented.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        internal override bool Dead { get { return _destroyed || gameObject.Dead; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component CopyTo(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public override Transform transform { get { return this; } }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // Only parent positions are added, so a parent's scale and rotation do not affect its
            // children here, unlike Unity.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public void SetParent(Transform p)
        {
            var world = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            position = world;
            if (gameObject.live) Host.Sync(gameObject);
        }

        public Transform GetChild(int i) { return children[i]; }

        public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }

        public void Rotate(float x, float y, float z)
        {
            rotation = new Quaternion { eulerAngles = rotation.eulerAngles + new Vector3(x, y, z) };
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        public void Invoke(string methodName, float time)
        {
            // When a call comes due for a method name the behaviour lacks, it is skipped silently,
            // where Unity logs an error.
            Host.Invokes.Add(new Host.Pending { Target = this, Method = methodName, Time = time });
        }

        internal override Component CopyTo(GameObject go)
        {
            // Only public fields are copied. Unity's Instantiate also copies private fields marked
            // SerializeField.
            var c = (Component)Activator.CreateInstance(GetType());
            foreach (var f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(c, f.GetValue(this));
            c.gameObject = go;
            return c;
        }
    }

    /// <summary>What a host needs to drive the scripts: scenes, frames, input, pause and a reset.</summary>
    public static class Host
    {
        internal class Pending { public MonoBehaviour Target; public string Method; public float Time; public int Frame; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<Pending> Invokes = new List<Pending>();
        internal static readonly List<Pending> Events = new List<Pending>();
        private static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static string PendingLevel;

        /// <summary>Builders of the scenes that Application.LoadLevel loads, by scene name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string LoadedLevel { get; private set; }
        internal static int FrameCount { get; private set; }

        /// <summary>Takes a built object out of the scene, as a prefab asset that only Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            Objects.Remove(go);
            foreach (var c in go.transform.children) Prefab(c.gameObject);
            return go;
        }

        public static void Tap(Vector3 screenPoint) { Input.Queued.Add(new Touch { phase = TouchPhase.Began, position = screenPoint }); }

        public static void Press(KeyCode key) { Input.QueuedKeys.Add(key); }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        public static void Quit() { Broadcast("OnApplicationQuit"); }

        public static void Reset()
        {
            foreach (var g in Objects) g._destroyed = true;
            Objects.Clear();
            PendingDestroy.Clear();
            Invokes.Clear();
            Events.Clear();
            _contacts.Clear();
            Input.Queued.Clear();
            Input.QueuedKeys.Clear();
            Scenes.Clear();
            Errors.Clear();
            PendingLevel = LoadedLevel = null;
            RenderTexture.active = null;
            Time.timeScale = 1f;
        }

        /// <summary>Runs one frame that took the given real time.</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            FrameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            var loaded = Objects.Where(g => !g.live).ToList();
            foreach (var g in loaded) g.live = true;
            foreach (var g in loaded) Sync(g);
            List<MonoBehaviour> fresh;
            while ((fresh = Running().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in fresh) { b.started = true; Send(b, "Start"); }
            Contacts();
            Input.Begin();
            foreach (var b in Running()) Send(b, "Update");
            foreach (var p in Invokes.ToList())
                if ((p.Time -= Time.deltaTime) <= 0f && Invokes.Remove(p) && !p.Target.Dead) Send(p.Target, p.Method);
            foreach (var p in Events.Where(e => e.Frame < FrameCount).ToList())
            {
                Events.Remove(p);
                if (!p.Target.Dead && p.Target.gameObject.activeInHierarchy) Send(p.Target, p.Method);
            }
            foreach (var b in Running()) Send(b, "LateUpdate");
            Input.End();
            EndOfFrame();
        }

        private static IEnumerable<MonoBehaviour> Running()
        {
            return Objects.Where(g => g.live && g.activeInHierarchy && !PendingDestroy.Contains(g))
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void SendToObject(GameObject g, string method)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>())
                Events.Add(new Pending { Target = b, Method = method, Frame = FrameCount });
        }

        private static void Broadcast(string method, params object[] args)
        {
            foreach (var b in Objects.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Send(b, method, args);
        }

        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.Error.WriteLine(b.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }

        /// <summary>Brings the behaviours of an object and its children in line with its active state.</summary>
        internal static void Sync(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (g.activeInHierarchy && !g.Dead)
                {
                    if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                    if (!b.enabledNow && g.activeInHierarchy && !g.Dead) { b.enabledNow = true; Send(b, "OnEnable"); }
                }
                else if (b.enabledNow) { b.enabledNow = false; Send(b, "OnDisable"); }
            }
            foreach (var c in g.transform.children.ToList()) Sync(c.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(parent == null ? original.name + "(Clone)" : original.name)
            {
                tag = original.tag, layer = original.layer, live = true
            };
            if (!original.activeSelf) go.SetActive(false);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.rotation = original.transform.rotation;
            go.transform.SetParent(parent);
            foreach (var c in original.components) go.components.Add(c.CopyTo(go));
            foreach (var c in original.transform.children) Copy(c.gameObject, go.transform);
            return go;
        }

        private static void Contacts()
        {
            // Any two overlapping colliders on live, active objects raise OnTriggerEnter2D, and
            // only on entry, never for stay or exit. Unity needs a Rigidbody2D and a trigger
            // collider in the pair.
            var cols = Objects.Where(g => g.live && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i];
                    var b = cols[j];
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (_contacts.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", a);
                }
            _contacts = now;
        }

        private static void EndOfFrame()
        {
            foreach (var o in PendingDestroy.ToList()) Kill(o);
            PendingDestroy.Clear();
            if (PendingLevel == null) return;
            foreach (var g in Objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
            LoadedLevel = PendingLevel;
            PendingLevel = null;
            if (Scenes.TryGetValue(LoadedLevel, out var build)) build();
        }

        private static void Kill(Object o)
        {
            // Destroying a component only marks it dead. It stays in its object's list, gets no
            // OnDisable or OnDestroy, and is still sent Update while its object lives, whereas
            // Unity removes it and calls both.
            if (!(o is GameObject g) || g._destroyed)
            {
                o._destroyed = true;
                return;
            }
            foreach (var c in g.transform.children.ToList()) Kill(c.gameObject);
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.enabledNow) Send(b, "OnDisable");
                if (b.awoken) Send(b, "OnDestroy");
            }
            g._destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            Objects.Remove(g);
        }
    }
}
