// Stand-in for the Unity engine: built-in components, blank assets, trigger and ray tests (no physics solver).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity components and assets with little behaviour of their own: bodies never move,
    /// clips never play, and only enabled box colliders take part in ray and trigger tests.
    /// </summary>
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class AnimationClip : Object { public float length { get; set; } }
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }

    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys.OrderBy(k => k.time).ToArray(); }
        public Keyframe[] keys => (Keyframe[])m_Keys.Clone();
        public int length => m_Keys.Length;
        public int MoveKey(int index, Keyframe key)
        {
            var list = m_Keys.ToList();
            list.RemoveAt(index);
            int at = list.Count(k => k.time < key.time);
            list.Insert(at, key);
            m_Keys = list.ToArray();
            return at;
        }
        /// <summary>
        /// Interpolates linearly between neighbouring keys and holds the end values outside them,
        /// while Unity evaluates a Hermite curve from each key's tangents, so values between keys
        /// differ from Unity's.
        /// </summary>
        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
                if (time <= m_Keys[i].time)
                {
                    Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }

    /// <summary>
    /// Only records parameters; no state machine runs and no clip plays, unlike Unity's Animator.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        readonly HashSet<string> m_Triggers = new HashSet<string>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController { name = "Controller" };
        public void SetTrigger(string name) => m_Triggers.Add(name);
        public void ResetTrigger(string name) => m_Triggers.Remove(name);
        public void SetBool(string name, bool value) => m_Bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public static Camera main
        {
            get
            {
                var cams = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                // Falls back to any enabled camera when none is tagged MainCamera, whereas Unity
                // gives null then.
                return cams.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var v = ScreenToViewportPoint(p);
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * p.z, w = h * Screen.width / Screen.height;
            return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * w, (v.y * 2 - 1) * h, p.z);
        }
    }

    public class Canvas : Behaviour { }
    public class CanvasRenderer : Component { }
    public class CanvasGroup : Component { public float alpha { get; set; } = 1f; }

    public class Renderer : Component
    {
        public Material[] materials { get; set; } = { new Material("Default-Material") };
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, value); }
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
    }

    public class ParticleSystem : Component
    {
        public struct MainModule { public float duration { get; set; } }
        public MainModule main { get; } = new MainModule { duration = 5f };
    }

    /// <summary>
    /// Velocity is only stored here; no gravity or physics step moves the body, unlike Unity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal bool Contains(Vector3 world)
        {
            var p = transform.InverseTransformPoint(world) - center;
            return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2 && Math.Abs(p.z) <= size.z / 2;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class LayerMask
    {
        // The project's layer list.
        static readonly string[] s_Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Vehicles" };
        public static int NameToLayer(string layerName) => Array.IndexOf(s_Layers, layerName);
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> s_Inside = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Only box colliders are found here, while Unity's raycasts and triggers work with every
        /// collider shape.
        /// </summary>
        static IEnumerable<BoxCollider> Boxes() => Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled);

        // Ray against each box (slab test in the box's space); a ray starting inside a box misses it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (var box in Boxes())
            {
                if (box.Contains(origin)) continue;
                Vector3 o = box.transform.InverseTransformPoint(origin) - box.center, d = box.transform.InverseTransformPoint(origin + direction.normalized) - box.center - o;
                float near = 0f, far = float.MaxValue;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, half = (i == 0 ? box.size.x : i == 1 ? box.size.y : box.size.z) / 2;
                    if (Math.Abs(di) < 1e-8f) { miss = Math.Abs(oi) > half; continue; }
                    float t1 = (-half - oi) / di, t2 = (half - oi) / di;
                    near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                var dist = Vector3.Distance(origin, box.transform.TransformPoint(box.center + o + d * near));
                if (!miss && dist <= best) { best = dist; hitInfo = new RaycastHit { transform = box.transform }; }
            }
            return hitInfo.transform != null;
        }

        static readonly Dictionary<Collider, Vector3> s_Last = new Dictionary<Collider, Vector3>();

        // After each FixedUpdate: a collider under a rigidbody whose centre comes into a trigger box (on its way from where it
        // was the step before) sends OnTriggerEnter to both sides. A placeholder stands for a prefab: a root one with a
        // rigidbody holds a body collider, and a collider that it holds beside a component handling OnTriggerEnter is a trigger.
        internal static void Triggers()
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
                if (rb.gameObject.placeholder && rb.transform.parent == null && !rb.gameObject.components.OfType<Collider>().Any()) rb.gameObject.AddComponent<BoxCollider>();
            var boxes = Boxes().ToArray();
            foreach (var box in boxes.Where(b => b.gameObject.placeholder && b.gameObject.components.Any(c => c is MonoBehaviour && Engine.FindMethod(c.GetType(), "OnTriggerEnter", typeof(Collider)) != null)))
                box.isTrigger = true;
            var bodies = Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !c.isTrigger && c.attachedRigidbody != null)
                .ToDictionary(c => c, c => c is BoxCollider ob ? c.transform.TransformPoint(ob.center) : c.transform.position);
            // Only enter events are produced; Unity also sends OnTriggerStay and OnTriggerExit.
            foreach (var trigger in boxes.Where(b => b.isTrigger))
                foreach (var (other, centre) in bodies)
                {
                    var pair = (trigger, other);
                    var from = s_Last.TryGetValue(other, out var last) ? last : centre;
                    if (!Enumerable.Range(0, 9).Any(i => trigger.Contains(Vector3.Lerp(from, centre, i / 8f)))) { s_Inside.Remove(pair); continue; }
                    bool entered = s_Inside.Add(pair);
                    if (!trigger.Contains(centre)) s_Inside.Remove(pair);
                    if (!entered) continue;
                    Send(trigger.gameObject, other);
                    Send(other.attachedRigidbody.gameObject, trigger);
                }
            s_Inside.RemoveWhere(p => !p.Item1 || !p.Item2);
            s_Last.Clear();
            foreach (var (body, centre) in bodies) s_Last[body] = centre;
        }

        static void Send(GameObject go, Collider other)
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                if (!mb || !mb.isActiveAndEnabled) continue;
                var m = Engine.FindMethod(mb.GetType(), "OnTriggerEnter", typeof(Collider));
                try { m?.Invoke(mb, new object[] { other }); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        internal static void Reset() { s_Inside.Clear(); s_Last.Clear(); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }

    public class AssetBundle : Object
    {
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            // Returns a blank object at once without reading any bundle, whereas Unity loads the
            // named asset asynchronously and gives null when the bundle lacks it.
            Object asset = typeof(T) == typeof(GameObject) ? new GameObject(name) { placeholder = true, asset = true } : (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
            asset.name = name;
            if (asset is GameObject go) Engine.objects.Remove(go);
            return new AssetBundleRequest { asset = asset, m_Done = true };
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
