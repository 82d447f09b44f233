// Stand-in for the Unity engine's core (UnityEngine): objects, components, the lifecycle, coroutines,
// Invoke, Instantiate, Destroy, transforms, Time and the frame loop. Called members only, own code;
// Host.Run is the one stand-in-only entry point: it steps frames, as the engine's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0f) { if (obj) Host.doomed.Add((obj, Time.time + t)); }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static Object FindObjectOfType(Type type) => Scene().FirstOrDefault(type.IsInstanceOfType);
        public static T[] FindObjectsOfType<T>() where T : Object => Scene().OfType<T>().ToArray();
        static IEnumerable<Object> Scene() => Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g));

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position, rotation);

        // Copies the object's whole GameObject with its children and components; references that point
        // into the copied hierarchy are pointed at the copy, as the engine does.
        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Copy(source, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every public or [SerializeField] field is copied, and values other than
                        // engine objects, arrays and generic lists are shared with the original;
                        // Unity copies only serializable types and gives the clone its own copy of
                        // each serializable class.
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) Host.Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.m_Active = source.m_Active;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.comps.Skip(1))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            for (int i = 0; i < source.transform.childCount; i++)
                Copy(source.transform.GetChild(i).gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                var r = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
                return r;
            }
            if (value is IList l && value.GetType().IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in l) r.Add(Remap(x, map));
                return r;
            }
            return value;
        }

        internal static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Host.Sleep(go);
                go.transform.SetParent(null, false);
                while (go.transform.childCount > 0) Kill(go.transform.GetChild(0).gameObject);
                foreach (Component c in go.comps.ToArray()) Kill(c);
                Host.all.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    // Destroying a behaviour calls OnDisable but never OnDestroy, which Unity
                    // sends to an awoken behaviour when it is destroyed.
                    Host.Sleep(mb, true);
                    Host.behaviours.Remove(mb);
                }
                c.gameObject.comps.Remove(c);
                if (c is Transform t) t.SetParent(null, false);
            }
            obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool m_Active = true;
        /// <summary>
        /// Any string is accepted as a tag; Unity throws when a tag not defined in the project is
        /// assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.all.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            if (!value && activeInHierarchy) Host.Sleep(this);
            m_Active = value;
            if (value && activeInHierarchy) Host.Wake(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            comps.Add(c);
            if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour mb && activeInHierarchy) Host.Wake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public bool CompareTag(string tag) => this.tag == tag;
    }

    /// <summary>
    /// A component's name here is its own field, never set from the GameObject, so it reads null;
    /// in Unity a component's name is its GameObject's name.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
                {
                    if (value) Host.Wake(mb); else Host.Sleep(mb, false);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts even when the object is inactive; Unity refuses to start a
            // coroutine on an inactive object and logs an error.
            var c = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(c);
            Host.Advance(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Send(this, methodName));
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.mb == this && i.name == methodName);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeTime;
        internal int frame;
        internal bool endOfFrame, done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform m_Parent;
        readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public Vector3 position
        {
            get => m_Parent ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition;
            set => m_LocalPosition = m_Parent ? m_Parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => m_Parent ? m_Parent.rotation * m_LocalRotation : m_LocalRotation;
            set => m_LocalRotation = m_Parent ? Quaternion.Inverse(m_Parent.rotation) * value : value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent ? m_Parent.TransformPoint(w) : w;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent) p = m_Parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(p.x / m_LocalScale.x, p.y / m_LocalScale.y, p.z / m_LocalScale.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        /// <summary>
        /// The rect is always centred on the pivot and sized by sizeDelta alone; Unity also derives
        /// it from the anchors and pivot.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly 1/60 s and smoothDeltaTime simply returns it; in Unity frame
        /// times vary and smoothDeltaTime is smoothed over recent frames.
        /// </summary>
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float smoothDeltaTime => deltaTime;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// The host's part of the engine: runs frames at 60 per second. Each frame calls Start on new
    /// behaviours, then FixedUpdate and Update, due Invokes, coroutines, tweens, end-of-frame
    /// coroutines, and last the destroys that are due.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string name, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds * 60f)); n > 0; n--) Frame();
        }

        static void Frame()
        {
            Time.time += Time.deltaTime;
            Time.frameCount++;
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list.Where(b => Live(b) && !b.started))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            // FixedUpdate runs once every frame, just before Update and with the frame's
            // deltaTime; Unity runs it on its own fixed step, 0.02 s by default, so zero or
            // several times in a frame.
            foreach (MonoBehaviour mb in list) if (Live(mb)) Send(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in list) if (Live(mb)) Send(mb, "Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.mb) Send(i.mb, i.name);
            }
            foreach (Coroutine c in routines.Where(c => !c.endOfFrame && c.frame < Time.frameCount && c.wakeTime <= Time.time).ToArray()) Advance(c);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (Coroutine c in routines.Where(c => c.endOfFrame).ToArray()) Advance(c);
            foreach (var d in doomed.Where(d => d.time <= Time.time).ToArray())
            {
                doomed.Remove(d);
                Object.Kill(d.obj);
            }
        }

        static bool Live(MonoBehaviour mb) => mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed;

        internal static void Advance(Coroutine c)
        {
            if (c.done) return;
            if (!c.routine.MoveNext())
            {
                c.done = true;
                routines.Remove(c);
                return;
            }
            object y = c.routine.Current;
            c.wakeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
            c.endOfFrame = y is WaitForEndOfFrame;
            c.frame = Time.frameCount;
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray()) Wake(mb);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf) Wake(child);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.live && !mb.destroyed)
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray()) Sleep(mb, true);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf) Sleep(child);
            }
        }

        internal static void Sleep(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines)
            {
                foreach (Coroutine c in routines.Where(c => c.owner == mb).ToArray())
                {
                    c.done = true;
                    routines.Remove(c);
                }
            }
            if (mb.live)
            {
                mb.live = false;
                Send(mb, "OnDisable");
            }
        }

        // Calls a message (Start, Update, an invoked name...) by name, private ones and those of base
        // classes included; a missing method is skipped, as the engine does.
        internal static object Send(MonoBehaviour mb, string name)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(mb.GetType(), name)] = m;
            }
            return m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
