/*
 * Stand-in for the Unity engine's built-in components, input and 2D physics queries (UnityEngine):
 * they keep and record what the scripts set, so that a host can see it. Colliders are boxes around
 * their transform's position; nothing is drawn, played or simulated.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        /// <summary>The host's animation events: a trigger's clip ends by calling this method.</summary>
        public Dictionary<string, string> Events = new Dictionary<string, string>();
        public List<string> Triggers = new List<string>();
        public string State;

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            // Unity plays the trigger's animation and fires its clip events as the clip runs. Here
            // nothing animates: the trigger is only recorded, and a mapped method is queued for
            // the object's behaviours to run in the next Frame.
            if (Events.TryGetValue(name, out var method)) Host.SendToObject(gameObject, method);
        }

        public void Play(string stateName) { State = stateName; }

        internal override Component CopyTo(GameObject go)
        {
            var a = (Animator)base.CopyTo(go);
            a.Triggers = new List<string>();
            return a;
        }
    }

    public class AudioSource : Component
    {
        public int Plays;

        public void Play() { Plays++; }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }
        public Vector2 Force;
        public float Torque;

        public void AddForce(Vector2 force) { Force = new Vector2(Force.x + force.x, Force.y + force.y); }

        /// <summary>
        /// The mode is ignored here, so impulse and force add alike, unlike Unity.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode) { Torque += torque; }
    }

    public class Collider2D : Component
    {
        /// <summary>The box's size, set by the host.</summary>
        public Vector2 Size = new Vector2(1f, 1f);

        internal bool Contains(Vector2 p)
        {
            var c = transform.position;
            // The transform's scale and rotation are ignored here, while Unity's collider shapes
            // follow both.
            return System.Math.Abs(p.x - c.x) <= Size.x / 2 && System.Math.Abs(p.y - c.y) <= Size.y / 2;
        }

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return System.Math.Abs(a.x - b.x) <= (Size.x + o.Size.x) / 2 && System.Math.Abs(a.y - b.y) <= (Size.y + o.Size.y) / 2;
        }
    }

    public static class LayerMask
    {
        private static readonly string[] Names = { "Default", "", "", "", "", "UI", "", "", "Popup" };

        public static int NameToLayer(string name) { return System.Array.IndexOf(Names, name); }

        public static int GetMask(params string[] names)
        {
            return names.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return Host.Objects.Where(g => g.live && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>()).FirstOrDefault(c => c.Contains(point));
        }
    }

    public class Camera : Component
    {
        public RenderTexture targetTexture { get; set; }
        public int Renders;

        public static Camera main
        {
            get
            {
                return Host.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        /// <summary>The renderer draws nothing: a render is only counted.</summary>
        public void Render() { Renders++; }

        /// <summary>Screen points are world points here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> Queued = new List<Touch>();
        internal static readonly List<KeyCode> QueuedKeys = new List<KeyCode>();
        private static readonly List<Touch> _touches = new List<Touch>();
        private static readonly List<KeyCode> _keys = new List<KeyCode>();

        public static int touchCount { get { return _touches.Count; } }
        public static Vector3 mousePosition { get; private set; }

        public static Touch GetTouch(int i) { return _touches[i]; }

        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return button == 0 && _touches.Count > 0; }

        internal static void Begin()
        {
            _touches.AddRange(Queued);
            _keys.AddRange(QueuedKeys);
            Queued.Clear();
            QueuedKeys.Clear();
            if (_touches.Count > 0) mousePosition = _touches[0].position;
        }

        internal static void End()
        {
            _touches.Clear();
            _keys.Clear();
        }
    }
}
