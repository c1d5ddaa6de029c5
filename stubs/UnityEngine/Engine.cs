// Stand-in for the Unity 4 engine (not Unity's code): the runtime behind the API — object registry,
// message lookup by name (private methods included, through the class chain), lifecycle (Awake, OnEnable,
// Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines, Invoke timers, deferred Destroy,
// level loading and Instantiate (deep copy of serialized fields with references remapped into the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Invocation
    {
        public MonoBehaviour owner;
        public string name;
        public MethodInfo method;
        public double at;
        public float rate;
        public bool dead;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly List<KeyValuePair<string, bool>> loadQueue = new List<KeyValuePair<string, bool>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> batchObjects = new List<GameObject>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static int batch;
        internal static bool inStep;
        internal static bool atEndOfFrame;
        const double Eps = 1e-6;

        // ---------- registry ----------
        internal static void Register(GameObject g)
        {
            objects.Add(g);
            if (batch > 0) { g.pending = true; batchObjects.Add(g); }
            else g.wasLive = true;
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.m_gameObject = g;
            g.components.Add(c);
            components.Add(c);
        }

        internal static Component AddComponent(GameObject g, Type type, bool sync)
        {
            if (type == typeof(Transform)) return g.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(g, c);
            if (sync && batch == 0) Sync(c);
            return c;
        }

        internal static void BeginBatch() => batch++;

        /// <summary>End of a build / copy: the new objects join, then Awake and OnEnable in creation order.</summary>
        internal static void EndBatch()
        {
            if (--batch > 0) return;
            var list = batchObjects.ToArray();
            batchObjects.Clear();
            foreach (GameObject g in list) g.pending = false;
            foreach (GameObject g in list) g.wasLive = g.Live;
            foreach (Component c in components.ToArray()) Sync(c);
        }

        // ---------- lifecycle ----------
        /// <summary>Brings a component's Awake / OnEnable / OnDisable state in line with its object.</summary>
        internal static void Sync(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_destroyed || mb.m_gameObject is null) return;
            if (!mb.lcAwoken && !mb.beingDestroyed && mb.m_gameObject.Live)
            {
                mb.lcAwoken = true;
                Message(mb, "Awake");
            }
            bool on = mb.lcAwoken && !mb.beingDestroyed && mb.m_Enabled && mb.m_gameObject.Live;
            if (on && !mb.lcEnabled) { mb.lcEnabled = true; Message(mb, "OnEnable"); }
            else if (!on && mb.lcEnabled) { mb.lcEnabled = false; Message(mb, "OnDisable"); }
        }

        /// <summary>After activation, parenting or destruction changes: syncs the object and its children.</summary>
        internal static void Refresh(GameObject g)
        {
            if (g is null || g.m_destroyed) return;
            bool live = g.Live;
            if (g.wasLive && !live) Kill(g);
            g.wasLive = live;
            foreach (Component c in g.components.ToArray()) Sync(c);
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.m_gameObject);
        }

        /// <summary>Stops the coroutines of the behaviours on an object that left the active scene; its invokes go on, as in Unity.</summary>
        static void Kill(GameObject g)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner.m_gameObject, g)) c.done = true;
        }
        static void Kill(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true;
            foreach (Invocation i in invokes) if (ReferenceEquals(i.owner, mb)) i.dead = true;
        }

        static bool Running(MonoBehaviour mb) => !mb.m_destroyed && !mb.beingDestroyed && mb.m_gameObject.Live;

        // ---------- messages ----------
        static readonly Type[] engineBases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(object) };

        /// <summary>Most derived method of that name (any access) with 0 or 1 parameters, searched up the class chain.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            var key = (type, name, hasArg);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
            {
                MethodInfo zero = null, one = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null) zero = m;
                    else if (n == 1 && one == null) one = m;
                }
                found = hasArg ? one ?? zero : zero ?? one;
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg != null && !pt.IsInstanceOfType(arg))
                {
                    try { arg = Convert.ChangeType(arg, pt); }
                    catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": wrong argument type"); return null; }
                }
                args = new[] { arg };
            }
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && Running(target)) return StartCoroutine(target, e, null);
                return r;
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
            return null;
        }

        internal static void LogException(Exception e) => Console.WriteLine("Exception: " + e);

        internal static bool Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m == null) return false;
            Call(mb, m, null);
            return true;
        }

        internal static void SendMessage(GameObject g, string name, object arg, bool hasArg, bool require)
        {
            bool received = false;
            if (g.Live)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                    MethodInfo m = FindMethod(mb.GetType(), name, hasArg);
                    if (m == null) continue;
                    received = true;
                    Call(mb, m, arg);
                }
            }
            if (!received && require) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------- invokes ----------
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new Invocation { owner = mb, name = name, method = m, at = Time.now + time, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.dead) continue;
                if (i.owner.m_destroyed || i.owner.beingDestroyed) { i.dead = true; continue; }
                if (Time.now + Eps < i.at) continue;
                if (i.rate < 0f) i.dead = true;
                else i.at = i.rate > 0f ? i.at + i.rate : Time.now;
                Call(i.owner, i.method, null);
            }
            invokes.RemoveAll(i => i.dead);
        }

        // ---------- coroutines ----------
        const int WaitNextFrame = 0, WaitSeconds = 1, WaitEndOfFrame = 2, WaitChild = 3;

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!Running(mb))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, false);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(mb, null); }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); return null; }
            return StartCoroutine(mb, e, methodName);
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more || c.done)
            {
                c.done = true;
                // like Unity, a coroutine waiting on this one goes on at once
                foreach (Coroutine p in coroutines.ToArray())
                    if (!p.done && p.kind == WaitChild && ReferenceEquals(p.child, c) && Running(p.owner)) Advance(p);
                return;
            }
            object y = c.routine.Current;
            c.frame = Time.frames;
            if (y is WaitForSeconds w && w.seconds > 0f) { c.kind = WaitSeconds; c.until = Time.now + w.seconds; }
            else if (y is WaitForEndOfFrame)
            {
                c.kind = WaitEndOfFrame;
                c.frame = inStep && !atEndOfFrame ? Time.frames : Time.frames + 1;
            }
            else if (y is Coroutine child && !child.done && !ReferenceEquals(child, c)) { c.kind = WaitChild; c.child = child; }
            else { c.kind = WaitNextFrame; c.frame = Time.frames + 1; }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Running(c.owner)) { c.done = true; continue; }
                bool ready;
                if (endOfFrame) ready = c.kind == WaitEndOfFrame && Time.frames >= c.frame;
                else switch (c.kind)
                    {
                        case WaitNextFrame: ready = Time.frames >= c.frame; break;
                        case WaitSeconds: ready = Time.frames > c.frame && Time.now + Eps >= c.until; break;
                        case WaitChild: ready = c.child.done; break;
                        default: ready = false; break;
                    }
                if (ready) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---------- destroy ----------
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is null || obj.m_destroyed) return;
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, t > 0f ? Time.now + t : double.NegativeInfinity));
        }

        static void RunDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = destroyQueue.FindAll(d => d.Value <= Time.now + Eps);
                if (due.Count == 0) return;
                destroyQueue.RemoveAll(d => d.Value <= Time.now + Eps);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.m_destroyed) return;
            if (o is GameObject g) DestroyObject(g);
            else if (o is Transform t) Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (o is Component c) DestroyComponent(c);
            else o.m_destroyed = true;
        }

        static void Subtree(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform t in g.transform.children) Subtree(t.m_gameObject, into);
        }

        /// <summary>OnDisable for the whole hierarchy, then OnDestroy for what was awake; then it is gone.</summary>
        static void DestroyObject(GameObject g)
        {
            if (g.beingDestroyed) return;
            g.beingDestroyed = true;
            Refresh(g);
            var all = new List<GameObject>();
            Subtree(g, all);
            foreach (GameObject x in all)
                foreach (Component c in x.components.ToArray())
                    if (c is MonoBehaviour mb && mb.lcAwoken && !mb.m_destroyed) { Kill(mb); Message(mb, "OnDestroy"); }
            all.Clear();
            Subtree(g, all);
            foreach (GameObject x in all)
            {
                foreach (Component c in x.components) { c.m_destroyed = true; components.Remove(c); }
                x.m_destroyed = true;
                objects.Remove(x);
            }
            Transform p = g.transform.m_parent;
            if (!(p is null)) p.children.Remove(g.transform);
        }

        static void DestroyComponent(Component c)
        {
            if (c.beingDestroyed) return;
            c.beingDestroyed = true;
            if (c is MonoBehaviour mb)
            {
                Sync(mb);
                Kill(mb);
                if (mb.lcAwoken) Message(mb, "OnDestroy");
            }
            c.m_destroyed = true;
            c.m_gameObject.components.Remove(c);
            components.Remove(c);
        }

        // ---------- levels ----------
        /// <summary>As in Unity, a level asked for is loaded at the end of the (next) frame.</summary>
        internal static void RequestLoad(string name, bool additive)
        {
            loadQueue.Add(new KeyValuePair<string, bool>(name, additive));
        }

        internal static void LoadNow(string name, bool additive)
        {
            if (name == null || !scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.m_destroyed && g.transform.m_parent is null && !g.isPrefab && !g.keep) DestroyObject(g);
                Application.level = name;
                Time.levelTime = 0;
            }
            BeginBatch();
            try { build(); }
            finally { EndBatch(); }
        }

        // ---------- frame ----------
        internal static void Step(float seconds)
        {
            inStep = true;
            try
            {
                Time.dt = seconds * Time.scale;
                Time.now += Time.dt;
                Time.levelTime += Time.dt;
                Time.real += seconds;
                Time.frames++;
                Input.Latch();
                Component[] snapshot = components.ToArray();
                foreach (Component c in snapshot)
                    if (c is MonoBehaviour mb && !mb.lcStarted && mb.lcEnabled && !mb.m_destroyed)
                    {
                        mb.lcStarted = true;
                        Message(mb, "Start");
                    }
                CallAll(snapshot, "Update");
                RunCoroutines(false);
                RunInvokes();
                // Here physics is stepped once per frame, after Update, coroutines and invokes.
                // Unity instead runs its physics in fixed timesteps before Update.
                Physics.Step();
                CallAll(snapshot, "LateUpdate");
                GUI.labels.Clear();
                // Here OnGUI runs once per frame. Unity calls it once per GUI event, at least for
                // layout and repaint, so several times a frame.
                CallAll(snapshot, "OnGUI");
                atEndOfFrame = true;
                RunCoroutines(true);
                RunDestroys();
                while (loadQueue.Count > 0)
                {
                    var l = loadQueue[0];
                    loadQueue.RemoveAt(0);
                    LoadNow(l.Key, l.Value);
                }
            }
            finally { inStep = false; atEndOfFrame = false; }
        }

        static void CallAll(Component[] snapshot, string name)
        {
            foreach (Component c in snapshot)
                if (c is MonoBehaviour mb && mb.lcStarted && mb.lcEnabled && !mb.m_destroyed)
                    Message(mb, name);
        }

        // ---------- Instantiate ----------
        internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (original is null || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
            if (src is null)
            {
                var copy = original is Material mat ? new Material(mat) : (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            BeginBatch();
            GameObject root;
            try
            {
                root = CloneObjects(src, map);
                foreach (var kv in new List<KeyValuePair<object, object>>(map))
                    if (kv.Key is Component from && !(from is Transform)) CopyFields(from, kv.Value, map, 0);
                root.m_name = src.m_name + "(Clone)";
                Transform rt = root.transform;
                rt.lp = place ? position : src.transform.position;
                rt.lr = place ? rotation : src.transform.rotation;
            }
            finally { EndBatch(); }
            return (Object)map[original];
        }

        static GameObject CloneObjects(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.m_name) { m_tag = src.m_tag, m_active = src.m_active };
            map[src] = g;
            map[src.transform] = g.transform;
            Transform st = src.transform, gt = g.transform;
            gt.lp = st.lp; gt.lr = st.lr; gt.ls = st.ls;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.m_destroyed) map[c] = AddComponent(g, c.GetType(), false);
            foreach (Transform child in st.children)
            {
                GameObject cg = CloneObjects(child.m_gameObject, map);
                cg.transform.m_parent = gt;
                gt.children.Add(cg.transform);
            }
            return g;
        }

        static bool Serialized(FieldInfo f)
            => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
               && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Serialized(f) && TryCopy(f.GetValue(from), f.FieldType, map, depth, out object v))
                        f.SetValue(to, v);
        }

        /// <summary>Unity-like serialized copy: Objects remapped into the copy, arrays / lists copied, [Serializable]
        /// classes deep-copied; anything else Unity does not serialize is left at the copy's initial value.</summary>
        static bool TryCopy(object value, Type type, Dictionary<object, object> map, int depth, out object result)
        {
            result = value;
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (value == null) return true;
            if (value is Object o) { if (map.TryGetValue(o, out object m)) result = m; return true; }
            Type vt = value.GetType();
            if (vt.IsValueType || value is string) return true;
            if (depth > 7) return false;
            if (value is Array arr)
            {
                Type et = vt.GetElementType();
                var copy = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    if (TryCopy(arr.GetValue(i), et, map, depth + 1, out object e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                    list.Add(TryCopy(item, et, map, depth + 1, out object e) ? e : null);
                result = list;
                return true;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(vt.Namespace ?? "").StartsWith("System"))
            {
                object copy;
                try { copy = Activator.CreateInstance(vt, true); }
                catch (MissingMethodException) { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt); }
                CopyFields(value, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
