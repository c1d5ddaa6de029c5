// Not Unity: the host API of the engine stand-in. The example and the tests use it to play the part Unity
// plays for the scripts — registering scene layouts and Resources, stepping frames, giving mouse input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        const float Frame = 1f / 30f;

        /// <summary>Destroys every object (no messages) and clears all engine state; registrations stay.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Engine.objects)
            {
                foreach (Component c in g.components) c.m_destroyed = true;
                g.m_destroyed = true;
            }
            Engine.objects.Clear();
            Engine.components.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.destroyQueue.Clear();
            Engine.loadQueue.Clear();
            Engine.batch = 0;
            Engine.batchObjects.Clear();
            Screen.w = 800;
            Screen.h = 480;
            Time.now = Time.levelTime = Time.real = 0;
            Time.dt = 0f;
            Time.scale = 1f;
            Time.frames = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Physics.ignored.Clear();
            Physics.contacts.Clear();
            Application.level = "";
            Application.lastUrl = null;
            GUI.labels.Clear();
            Random.rng = new System.Random(0);
        }

        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;
        public static void RegisterResource(string name, Object prefab) => Resources.registered[name] = prefab;

        /// <summary>A root object kept out of the scene (not found, no messages) until cloned.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true, wasLive = false };

        public static void Load(string level) => Engine.LoadNow(level, false);

        public static void Step(float seconds = Frame) => Engine.Step(seconds);
        public static void Run(float seconds)
        {
            for (double t = 0; t + 1e-6 < seconds; t += Frame) Engine.Step(Frame);
        }

        public static void Press(float x, float y)
        {
            Input.mouse = new Vector3(x, y, 0f);
            Input.held = true;
            Input.pendingDown = true;
        }
        public static void Move(float x, float y) => Input.mouse = new Vector3(x, y, 0f);
        public static void Release()
        {
            Input.held = false;
            Input.pendingUp = true;
        }

        /// <summary>Sets a field (any access, searched up the class chain), like wiring it in the inspector:
        /// a GameObject given for a component field binds that component, numbers convert, sequences fill arrays.</summary>
        public static void Bind(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) continue;
                f.SetValue(f.IsStatic ? null : target, Coerce(value, f.FieldType));
                return;
            }
            throw new ArgumentException("No field '" + field + "' on " + target.GetType().Name);
        }

        static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            if (type.IsArray && value is IEnumerable seq)
            {
                var items = new List<object>();
                foreach (object o in seq) items.Add(Coerce(o, type.GetElementType()));
                Array a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            return Convert.ChangeType(value, type);
        }

        public static string LastOpenedURL => Application.lastUrl;

        /// <summary>The texts of the labels drawn in the last frame's OnGUI pass, in draw order.</summary>
        public static IEnumerable<string> Labels => GUI.labels.ToArray();

        /// <summary>Active and inactive objects in the scene (not prefabs), in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                var list = new List<GameObject>();
                foreach (GameObject g in Engine.objects) if (g.InScene) list.Add(g);
                return list;
            }
        }
    }
}
