// Stand-in for the Unity 4 engine (not Unity's code): Time, Input, Screen, Application (OpenURL logs the address),
// Resources, PlayerPrefs (in memory), Debug (standard output), GUI (the last frame's labels), and plain-state
// components (AudioSource, TextMesh, Renderer, Material). No sound, no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, levelTime, real;
        internal static float dt, scale = 1f;
        internal static int frames;
        public static float deltaTime => dt;
        public static float time => (float)now;
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        public static float timeSinceLevelLoad => (float)levelTime;
    }

    public static class Input
    {
        internal static bool held, pendingDown, pendingUp, down, up, frameHeld;
        internal static Vector3 mouse;
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Only button 0 is ever reported. Unity also reports the right (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && frameHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        /// <summary>At the start of a frame: edges since the last frame become this frame's Down / Up.</summary>
        internal static void Latch()
        {
            down = pendingDown; up = pendingUp; frameHeld = held;
            pendingDown = pendingUp = false;
        }
        internal static void Clear()
        {
            held = pendingDown = pendingUp = down = up = frameHeld = false;
            mouse = Vector3.zero;
            multiTouchEnabled = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 800 by 480, unlike Unity, which reports the real window or display
        /// size.
        /// </summary>
        internal static int w = 800, h = 480;
        public static int width => w;
        public static int height => h;
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8, Android = 11
    }

    public static class Application
    {
        internal static string level = "";
        internal static string lastUrl;
        public static string loadedLevelName => level;
        /// <summary>
        /// This always gives Android, whatever the machine. Unity reports the platform that is
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void LoadLevel(string name) => Engine.RequestLoad(name, false);
        public static void LoadLevelAdditive(string name) => Engine.RequestLoad(name, true);
        public static void OpenURL(string url)
        {
            lastUrl = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        public static Object Load(string path) => registered.TryGetValue(path, out Object o) ? o : null;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : message.ToString();
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
    }

    [Serializable]
    public class GUIStyle { }

    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>(); // drawn in the last OnGUI pass
        /// <summary>
        /// The position and style are ignored and nothing is drawn; the text is only recorded.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] internal bool m_Loop;
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Pause is called. In Unity it turns false once a non-looping
        /// clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        [SerializeField] internal string m_Text = "";
        [SerializeField] internal Color m_Color = Color.white;
        public string text { get => m_Text; set => m_Text = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Material : Object
    {
        internal Color m_Color = Color.white;
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal Material() { m_name = "Default-Material"; }
        internal Material(Material source)
        {
            m_name = source.m_name;
            m_Color = source.m_Color;
            foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
        }
        public Color color { get => m_Color; set => m_Color = value; }
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0, 0);
    }

    public class Renderer : Component
    {
        [SerializeField] internal Material m_Material;
        bool ownMaterial;
        /// <summary>Like Unity: the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) { m_Material = m_Material is null ? new Material() : new Material(m_Material); ownMaterial = true; }
                return m_Material;
            }
            set { m_Material = value; ownMaterial = true; }
        }
    }
}
