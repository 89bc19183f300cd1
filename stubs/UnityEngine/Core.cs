// Stand-in for the Unity engine: objects, components, transforms, life cycle and the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's objects, components, transforms, messages and coroutines, driven by a
    /// host-called frame function instead of the player loop. Unlike Unity, a placeholder
    /// GameObject makes up any concrete component asked of it, and each frame blocks on registered
    /// tasks.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string m_Name;
        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.name : m_Name;
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else m_Name = value; }
        }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!Dead(obj)) Engine.destroys.Add((obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // For a nested object this marks its root as kept, while Unity keeps only root objects
            // and just warns for a nested one.
            if (go) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) list.Add(g);
                foreach (var c in go.components) if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Clone(original, parent, (position, rotation));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, keep, placeholder, asset;
        internal GameObject owner;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !asset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.SetTreeActive(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI") Engine.MakeRect(this);
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Defaults(c, 0);
            if (placeholder) Engine.FillPlaceholders(c, this);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (activeInHierarchy && Engine.suspend == 0) Engine.Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            var c = components.FirstOrDefault(type.IsInstanceOfType);
            // A placeholder adds a missing concrete component on request instead of answering
            // null, which Unity's GetComponent gives when none is attached.
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) c = AddComponent(type);
            return c;
        }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            var found = GetComponentsInChildren<T>().FirstOrDefault();
            return found == null && placeholder ? GetComponent<T>() : found;
        }
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Engine.Collect(this, list);
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.components.OfType<T>().FirstOrDefault() is T c && c != null) return c;
            return default;
        }

        /// <summary>
        /// An unknown tag simply gives null here, whereas Unity throws a UnityException for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
                {
                    if (value) Engine.Enable(mb); else Engine.Disable(mb);
                }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            co.stack.Push(routine);
            co.Step();
            if (!co.done) Engine.coroutines.Add(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine) => Engine.StopWhere(c => c.owner == this && c.routine == routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform m_Parent;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != gameObject.activeInHierarchy) Engine.SetTreeActive(gameObject, !was);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;

        internal Vector3 lossyScale
        {
            get
            {
                var ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
                return new Vector3(localScale.x * ps.x, localScale.y * ps.y, localScale.z * ps.z);
            }
        }
        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            var s = lossyScale;
            return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// Assumes a centred pivot and ignores anchors; Unity offsets the rect by the pivot, so the
        /// two agree only for the default pivot of one half.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;

        internal bool Ready(int phase)
        {
            if (wait is WaitForFixedUpdate) return phase == 0;
            if (phase != 1 || yieldFrame >= Engine.frame) return false;
            return wait switch
            {
                WaitForSeconds _ => Time.timeD >= resumeAt - 1e-5,
                AsyncOperation a => a.isDone,
                Coroutine c => c.done,
                _ => true
            };
        }

        internal void Step()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                wait = cur;
                yieldFrame = Engine.frame;
                if (cur is WaitForSeconds w) resumeAt = Time.timeD + w.seconds;
                return;
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    // Runs as a nested routine: it goes on while the predicate is false.
    public sealed class WaitUntil : IEnumerator
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public object Current => null;
        public bool MoveNext() => !m_Predicate();
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal float m_Progress;
        public virtual bool isDone => m_Done;
        public float progress => isDone ? 1f : m_Progress;
        public bool allowSceneActivation { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }

    // The host's side: scene list, frame loop and reset.
    public static class EngineHost
    {
        public static Dictionary<string, Type[][]> Scenes = new Dictionary<string, Type[][]>();
        public static event Action<string> SceneLoaded;
        internal static void RaiseSceneLoaded(string name) => SceneLoaded?.Invoke(name);
        public static void RunFrame() => Engine.RunFrame();
        public static bool RunUntil(Func<bool> done, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames && !done(); i++) RunFrame();
            return done();
        }
        public static void Reset()
        {
            foreach (var go in Engine.objects.ToArray()) if (go.transform.parent == null) Engine.DestroyNow(go);
            Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.coroutines.Clear(); Engine.destroys.Clear(); Engine.tasks.Clear();
            Engine.frame = 0; Engine.fixedAccum = 0;
            Time.Reset(); Input.Reset(); SceneManager.Reset(); QualitySettings.Reset(); Physics.Reset(); Random.Reset(); Social.Reset();
            Debug.unityLogger.logEnabled = true;
            Engine.Attach();
            Engine.ClearPosted();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static readonly List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>();
        internal static int frame, suspend;
        internal static double fixedAccum;
        internal static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        // A message's method on a MonoBehaviour type, private ones of its bases too; each message has one parameter list.
        internal static MethodInfo FindMethod(Type type, string name, params Type[] parameters)
        {
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue((type, name), out var m)) return m;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                return s_Methods[(type, name)] = m;
            }
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            var m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, null) is IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }
        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.onEnabled) return;
            mb.onEnabled = true;
            Send(mb, "OnEnable");
        }
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Send(mb, "OnDisable");
        }

        internal static void SetTreeActive(GameObject go, bool active)
        {
            if (suspend > 0) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy == active)
                {
                    if (active) Wake(mb);
                    else { Disable(mb); StopWhere(co => co.owner == mb); }
                }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) SetTreeActive(child.gameObject, active);
        }

        internal static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy) return;
            list.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        internal static void MakeRect(GameObject go)
        {
            var old = go.transform;
            if (old is RectTransform) return;
            var rt = new RectTransform { gameObject = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            go.components[go.components.IndexOf(old)] = rt;
            go.transform = rt;
            rt.m_Parent = old.parent;
            if (old.parent != null) old.parent.children[old.parent.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (var c in old.children) c.m_Parent = rt;
            old.destroyed = true;
        }

        internal static void StopWhere(Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines) if (match(c)) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) SetTreeActive(go, false);
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.transform.destroyed = true;
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    StopWhere(co => co.owner == mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void RunStarts()
        {
            // As Unity does, no Start for a behaviour whose Destroy is due this frame, as one called in its Awake.
            foreach (var mb in behaviours.ToArray())
                if (!mb.started && mb.onEnabled && !mb.destroyed && mb.isActiveAndEnabled
                    && !destroys.Any(d => d.at <= Time.timeD + 1e-5 && (d.obj == mb || d.obj == mb.gameObject)))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void Broadcast(string message)
        {
            RunStarts();
            foreach (var mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        static void Resume(int phase)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && !co.owner.destroyed && co.Ready(phase)) co.Step();
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        // As Unity does, continuations of awaits made on the frame thread run on it, once a frame after Update.
        sealed class FrameContext : System.Threading.SynchronizationContext
        {
            internal readonly System.Collections.Concurrent.ConcurrentQueue<(System.Threading.SendOrPostCallback, object)> queue = new System.Collections.Concurrent.ConcurrentQueue<(System.Threading.SendOrPostCallback, object)>();
            public override void Post(System.Threading.SendOrPostCallback d, object state) => queue.Enqueue((d, state));
        }
        static readonly FrameContext s_Context = new FrameContext();
        internal static void Attach() => System.Threading.SynchronizationContext.SetSynchronizationContext(s_Context);
        internal static void ClearPosted()
        {
            while (s_Context.queue.TryDequeue(out _)) { }
        }
        static void RunPosted()
        {
            for (int n = s_Context.queue.Count; n > 0 && s_Context.queue.TryDequeue(out var p); n--)
            {
                try { p.Item1(p.Item2); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void RunFrame()
        {
            Attach();
            inFrame = true;
            try
            {
                frame++;
                Time.Advance();
                SceneManager.ApplyPending();
                fixedAccum += Time.Step * Time.timeScale;
                while (Time.fixedDeltaTime > 0 && fixedAccum >= Time.fixedDeltaTime - 1e-6)
                {
                    fixedAccum -= Time.fixedDeltaTime;
                    Time.inFixed = true;
                    try { Broadcast("FixedUpdate"); Physics.Triggers(); Resume(0); }
                    finally { Time.inFixed = false; }
                }
                Broadcast("Update");
                System.Threading.Tasks.Task[] pending;
                lock (tasks) { pending = tasks.ToArray(); tasks.Clear(); }
                // Blocks the frame for up to 100 seconds on unfinished registered tasks, whereas
                // Unity's frame loop never waits on tasks.
                System.Threading.Tasks.Task.WaitAll(pending.Where(t => !t.IsCompleted).ToArray(), TimeSpan.FromSeconds(100));
                RunPosted();
                Resume(1);
                Broadcast("LateUpdate");
                foreach (var d in destroys.ToArray())
                    if (d.at <= Time.timeD + 1e-5) { destroys.Remove(d); DestroyNow(d.obj); }
                Input.EndFrame();
            }
            finally { inFrame = false; }
        }

        // Instantiate: copies the object tree; references into the original point into the copy.
        internal static T Clone<T>(T original, Transform parent, (Vector3, Quaternion)? at) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A plain asset is copied shallowly, so reference-type fields stay shared with the
                // original, whereas Unity's Instantiate gives the copy its own serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            suspend++;
            GameObject root;
            try
            {
                root = CopyTree(srcGo, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
                if (parent != null) root.transform.SetParent(parent, false);
                if (at.HasValue) root.transform.SetPositionAndRotation(at.Value.Item1, at.Value.Item2);
            }
            finally { suspend--; }
            if (root.activeInHierarchy) SetTreeActive(root, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, placeholder = src.placeholder, activeSelf = src.activeSelf };
            map[src] = go;
            if (src.transform is RectTransform srt) { MakeRect(go); ((RectTransform)go.transform).sizeDelta = srt.sizeDelta; }
            var t = go.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            map[src.transform] = t;
            foreach (var c in src.components)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.gameObject = go;
                    go.components.Add(n);
                    if (n is MonoBehaviour mb) behaviours.Add(mb);
                    if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                    map[c] = n;
                }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static readonly Assembly s_Stubs = typeof(Engine).Assembly;

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && CanSerialize(f.FieldType);

        // The field types that Unity's serializer keeps (and so Instantiate copies).
        static bool CanSerialize(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)
            || t.IsValueType && (t.Assembly == s_Stubs || t.IsDefined(typeof(SerializableAttribute), false))
            || t.IsArray && t.GetArrayRank() == 1 && CanSerialize(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && CanSerialize(t.GetGenericArguments()[0])
            || t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);

        static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        internal static IEnumerable<FieldInfo> Fields(Type type, Type stop)
        {
            for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsStatic && (t.Assembly == s_Stubs ? !f.IsInitOnly && CanSerialize(f.FieldType) : IsSerialized(f))) yield return f;
        }

        // The null serialized fields of a component that a blank placeholder can fill: GameObject and concrete Component types.
        internal static IEnumerable<FieldInfo> Unfilled(Component c) =>
            Fields(c.GetType(), typeof(MonoBehaviour)).Where(f => IsSerialized(f) && ReferenceEquals(f.GetValue(c), null)
                && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(Component)));

        // Unity's serializer never leaves a serialized string, array, list or [Serializable] class null.
        // A component that a placeholder adds gets blank placeholders (its children) for its own null serialized
        // GameObject and Component fields, as a prefab's would hold them; a few levels deep.
        static int s_FillDepth;
        internal static void FillPlaceholders(Component c, GameObject owner)
        {
            if (s_FillDepth > 3) return;
            s_FillDepth++;
            try
            {
                foreach (var f in Unfilled(c))
                {
                    var go = new GameObject(f.Name) { placeholder = true };
                    go.transform.SetParent(owner.transform);
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
                }
            }
            finally { s_FillDepth--; }
        }

        internal static void Defaults(object o, int depth)
        {
            if (depth > 7) return;
            foreach (var f in Fields(o.GetType(), o is MonoBehaviour ? typeof(MonoBehaviour) : typeof(Component)))
            {
                var ft = f.FieldType;
                if (f.DeclaringType.Assembly == s_Stubs || !IsSerialized(f) || f.GetValue(o) != null) continue;
                object v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0)
                    : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(ft)
                    : ft.IsClass && !typeof(Object).IsAssignableFrom(ft) ? New(ft) : null;
                if (v == null) continue;
                f.SetValue(o, v);
                if (!(v is string) && !(v is IList)) Defaults(v, depth + 1);
            }
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            var stop = src is Component ? (src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component)) : typeof(object);
            foreach (var f in Fields(src.GetType(), stop)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                // An event in a copy starts with no listeners, while Unity's Instantiate keeps the
                // persistent listeners of the original.
                case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType());
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(CopyValue(e, map));
                    return list;
            }
            var type = v.GetType();
            if (type.IsClass && CanSerialize(type))
            {
                var copy = New(type);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }
    }
}
