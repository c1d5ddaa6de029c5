// Stand-in for the Unity 4 engine (not Unity's code): Object (with Unity's fake null), GameObject, Component,
// Behaviour, MonoBehaviour, yield instructions and attributes. The runtime behind them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

#pragma warning disable 660, 661 // == without Equals, as in Unity's own use of reference identity
    /// <summary>
    /// Equals and GetHashCode stay reference-based in this stub, so a destroyed object's
    /// Equals(null) is false; Unity overrides Equals so that a destroyed object also compares equal
    /// to null there.
    /// </summary>
    public class Object
    {
        static int nextId;
        internal readonly int instanceId = ++nextId;
        internal string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get { return this is Component c && !(c.m_gameObject is null) ? c.m_gameObject.m_name : m_name; }
            set { if (this is Component c && !(c.m_gameObject is null)) c.m_gameObject.m_name = value; else m_name = value; }
        }


        static bool IsNull(Object o) => o is null || o.m_destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Engine.Instantiate(original, false, default, default);
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, true, position, rotation);
        public static void Destroy(Object obj) => Engine.QueueDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.QueueDestroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.m_gameObject;
            if (!(g is null)) g.transform.root.gameObject.keep = true;
        }
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool m_active = true;
        internal string m_tag = "Untagged";
        internal bool isPrefab, keep, pending, beingDestroyed, wasLive;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_name = name;
            m_transform = new Transform();
            Engine.Attach(this, m_transform);
            Engine.Register(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Accepts any string in this stub; Unity throws when a tag is set that is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value; }
        public bool activeSelf => m_active;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; !(t is null); t = t.m_parent)
                    if (!t.m_gameObject.m_active) return false;
                return true;
            }
        }
        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            Engine.Refresh(this);
        }

        /// <summary>Active in the scene and not being created or destroyed: gets messages, is found.</summary>
        internal bool Live
        {
            get
            {
                if (m_destroyed) return false;
                Transform t = m_transform;
                while (true)
                {
                    GameObject g = t.m_gameObject;
                    if (!g.m_active || g.pending || g.beingDestroyed) return false;
                    if (t.m_parent is null) return !g.isPrefab;
                    t = t.m_parent;
                }
            }
        }
        internal bool InScene => !m_destroyed && !m_transform.root.gameObject.isPrefab;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType, true);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.m_destroyed && c.GetType().Name == type) return c;
            return null;
        }
        internal T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.m_destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false, true);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true, true);
        internal void SendMessage(string methodName, object value, SendMessageOptions options)
            => Engine.SendMessage(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);

        /// <summary>
        /// Compares the whole name only in this stub; Unity also reads a name containing '/' as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects)
                if (g.m_name == name && g.InScene && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.objects)
                if (g.m_tag == tag && g.InScene && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject g in Engine.objects)
                if (g.m_tag == tag && g.InScene && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool beingDestroyed;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.m_transform;
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();

        public Collider collider => m_gameObject.collider;
        public AudioSource audio => m_gameObject.audio;
        public Renderer renderer => m_gameObject.renderer;
        public Camera camera => m_gameObject.camera;

    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (!(m_gameObject is null)) Engine.Sync(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool lcAwoken, lcStarted, lcEnabled;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, Math.Max(0f, repeatRate));
        public void CancelInvoke(string methodName)
        {
            foreach (Invocation i in Engine.invokes) if (ReferenceEquals(i.owner, this) && i.name == methodName) i.dead = true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines) if (ReferenceEquals(c.owner, this) && c.methodName == methodName) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int kind, frame;
        internal double until;
        internal Coroutine child;
        internal Coroutine() { }
    }
}
