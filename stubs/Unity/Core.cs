// Stand-in for the Unity engine's object model (UnityEngine): GameObject, components, transforms,
// the MonoBehaviour lifecycle and coroutines, and the Host class through which the player does the
// host's part (scene loading, the frame loop). Plain: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name;
        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
        /// <summary>
        /// Destroys at once and runs OnDestroy inside this call, while Unity destroys the object
        /// only after the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object o) { Host.Destroy(o); }
        public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).keep = true; }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        internal bool kept { get { return keep || (transform.parent != null && transform.parent.gameObject.kept); } }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>Passing typeof(RectTransform) gives the object a RectTransform, as for UI.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // This stub ignores component types other than RectTransform in the list, whereas
            // Unity adds a component of each listed type.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (!Host.building && activeInHierarchy && c is MonoBehaviour b) Host.Enable(b);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T c = GetComponent<T>();
            foreach (Transform child in transform.children) if (c == null) c = child.gameObject.GetComponentInChildren<T>();
            return c;
        }

        public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only writes the field and calls neither OnEnable nor OnDisable,
        /// unlike Unity, which calls them when the value changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }
        public void StopCoroutine(Coroutine routine) { Host.coroutines.Remove(routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform m_Parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Vector3 position
        {
            // World position in this stub is the parent's position plus the local position and
            // ignores the parent's rotation and scale, which Unity applies.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }
        internal Vector3 lossyScale
        {
            get { Vector3 s = m_Parent == null ? Vector3.one : m_Parent.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
        }

        public void SetParent(Transform p)
        {
            // Reparenting keeps localPosition, so the world position moves with the new parent,
            // while Unity's SetParent(p) and parent setter keep the world position instead.
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
        }

        /// <summary>Finds a child by name or by a path such as "a/b", also among inactive children.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/')) if (t != null) t = t.children.FirstOrDefault(c => c.name == part);
            return t;
        }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// This stub only adds the angles to localEulerAngles and ignores relativeTo, whereas Unity
        /// composes the rotation in the given space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) { localEulerAngles += eulers; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            // anchoredPosition here is localPosition's x and y, with no anchors or pivot, whereas
            // Unity measures it from the anchor reference point.
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
    }

    /// <summary>
    /// The host's side of the engine: the scene registry, scene loading and the frame loop.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static double time;
        public static int frame;
        static int loadFrame = -1;
        public static string sceneName;
        public static bool quit;
        /// <summary>Exceptions thrown by scripts, logged as Unity logs them.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static AsyncOperation pending;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
        /// <summary>A scene load is due or ran this frame (its Starts are next), or a tween runs.</summary>
        public static bool Busy { get { return pending != null || loadFrame == frame || DG.Tweening.DOTween.TotalPlayingTweens() > 0; } }

        /// <summary>Builds a scene at once: the old scene's objects go, the builder runs, then Awake/OnEnable.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList()) if (!go.kept) Destroy(go);
            sceneName = name;
            loadFrame = frame;
            int first = objects.Count;
            building = true;
            try { scenes[name](); } finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (go.activeInHierarchy && !b.awoken) Enable(b);
        }

        /// <summary>Destroys every object, kept ones too, and drops coroutines, tweens and input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Destroy(go);
            coroutines.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            pending = null;
            quit = false;
            Input.Clear();
        }

        /// <summary>One frame: Start where due, Update, coroutines, tweens, then a requested scene load.</summary>
        public static void Step()
        {
            time += FrameTime;
            frame++;
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            // Any yielded value other than WaitForSeconds or AsyncOperation, WaitForEndOfFrame
            // included, resumes on the next frame, whereas Unity resumes WaitForEndOfFrame late in
            // the same frame.
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frame && (c.wait is AsyncOperation op ? op.isDone : time >= c.until - 1e-6)) Resume(c);
            }
            DG.Tweening.DOTween.Step(FrameTime);
            if (pending != null)
            {
                AsyncOperation op = pending;
                pending = null;
                LoadScene(op.scene);
                op.isDone = true;
                op.progress = 1;
            }
        }

        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                exceptions.Add(e);
                Debug.LogError(e);
            }
        }

        static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

        internal static void Call(MonoBehaviour b, string method)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, method)] = m;
            }
            if (m != null) Run(() => m.Invoke(b, null));
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (!building)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (active) Enable(b); else if (b.awoken && b.enabled) Call(b, "OnDisable");
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void Destroy(Object o)
        {
            if (o is GameObject go && !go.destroyed)
            {
                go.destroyed = true;
                foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
                foreach (Component c in go.components.ToList()) Destroy(c);
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (o is Component c && !c.destroyed)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                // Destroying an awoken behaviour calls only OnDestroy here, while Unity calls
                // OnDisable before OnDestroy for an active, enabled one.
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                Run(() => more = top.MoveNext());
                if (!more) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                c.frame = frame;
                c.until = time + ((c.wait as WaitForSeconds)?.seconds ?? 0);
                return;
            }
            coroutines.Remove(c);
        }
    }
}
