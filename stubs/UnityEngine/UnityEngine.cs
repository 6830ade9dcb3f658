// Plain stand-in for the Unity 4 engine (UnityEngine): only the API that the game's scripts call,
// plus what a host (example/) and the tests need to drive it. No physics, no renderer:
// Engine.Frame() runs one frame (Start, Update, due coroutines, OnGUI), GUI records what it drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        static int frame;
        static float time;
        class Routine { public IEnumerator e; public float at; public int frame; }
        static List<Routine> routines = new List<Routine>();

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            Input.BeginFrame();
            foreach (var b in Behaviours().Where(b => !b.started)) { b.started = true; b.Call("Start"); }
            foreach (var b in Behaviours()) b.Call("Update");
            foreach (var r in routines.ToArray())
                if (r.frame <= frame && r.at <= time && !Step(r)) routines.Remove(r);
            GUI.drawn.Clear();
            // OnGUI runs once per behaviour per frame, with the rotation reset. Unity calls it
            // once per GUI event, often several times a frame.
            foreach (var b in Behaviours()) { GUI.angle = 0; b.Call("OnGUI"); }
            Application.LoadPending();
        }

        static MonoBehaviour[] Behaviours()
        {
            return scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        internal static void StartRoutine(IEnumerator e)
        {
            var r = new Routine { e = e };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.e.MoveNext()) return false;
            var wait = r.e.Current as WaitForSeconds;
            r.at = time + (wait != null ? wait.seconds : 0);
            r.frame = frame + 1;
            return true;
        }

        internal static void EndScene()
        {
            foreach (var b in Behaviours()) b.Call("OnDestroy");
            scene.Clear();
            routines.Clear();
        }
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// Removes a GameObject from the scene at once, and removes a component not at all. Unity
        /// destroys either one at the end of the frame.
        /// </summary>
        public static void Destroy(Object o) { Engine.scene.Remove(o as GameObject); }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here, unlike Unity, which calls it as the component is added.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// A message with no receiving method is silently dropped, while Unity by default logs an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Light light { get { return gameObject.GetComponent<Light>(); } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(routine); }

        // Unity finds message methods by name, public or not.
        internal void Call(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 euler;
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Angle(value.x), Angle(value.y), Angle(value.z)); }
        }
        // The stand-in turns no directions: up is the world's up.
        public Vector3 up { get { return Vector3.up; } }
        public void Rotate(float x, float y, float z) { localEulerAngles = euler + new Vector3(x, y, z); }
        static float Angle(float a) { return (a % 360 + 360) % 360; }
    }

    public class Collider : Component { }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque, rpm, radius, suspensionDistance;
    }

    public class Rigidbody : Component { public Vector3 centerOfMass; }
    public class Light : Component { public float intensity; }
    public class GUIText : Component { public string text; }
    public class Texture : Object { }
    public class AudioClip : Object { }
    public class GUISkin : Object { }

    public class AudioSource : Component
    {
        public float pitch = 1, volume = 1;
        public AudioClip clip;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound: " + clip.name); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
        public static Vector3 operator -(Vector3 a) { return a * -1; }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public struct RaycastHit { public Vector3 point; }

    public static class Screen { public static int width, height; }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 0.02 s per frame times timeScale, whereas Unity measures each frame's real
        /// length.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public static class Input
    {
        class Finger { public int id; public Vector2 position; public bool began = true, moved, lifted; }
        static List<Finger> fingers = new List<Finger>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static void Press(int id, float x, float y) { fingers.Add(new Finger { id = id, position = new Vector2(x, y) }); }
        public static void Move(int id, float x, float y) { var f = fingers.Find(g => g.id == id); f.position = new Vector2(x, y); f.moved = true; }
        public static void Lift(int id) { fingers.Find(g => g.id == id).lifted = true; }
        public static void ResetInputAxes() { fingers.Clear(); touches = new Touch[0]; }

        internal static void BeginFrame()
        {
            touches = fingers.Select(f => new Touch { fingerId = f.id, position = f.position,
                phase = f.began ? TouchPhase.Began : f.lifted ? TouchPhase.Ended : f.moved ? TouchPhase.Moved : TouchPhase.Stationary }).ToArray();
            fingers.RemoveAll(f => !f.began && f.lifted);
            foreach (var f in fingers) f.began = f.moved = false;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    // One flat ground at y = 0.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { point = new Vector3(origin.x, 0, origin.z) };
            return direction.y < 0 && origin.y >= 0 && origin.y <= maxDistance * -direction.y;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost when the process ends, whereas Unity saves them between
        /// runs.
        /// </summary>
        static Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static Action<string> sceneLoader;
        static string pending;

        public static void LoadLevel(string name) { loadedLevelName = pending = name; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var name = pending;
            pending = null;
            Engine.EndScene();
            sceneLoader(name);
        }
    }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The Java side (the Android AdMob bridge) is not here: a call is printed.
    public class AndroidJavaClass
    {
        string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) { Console.WriteLine("java: " + className + "." + methodName); }
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static List<string> drawn = new List<string>();
        internal static float angle;

        public static void Box(Rect position, Texture image) { drawn.Add("Box " + image.name); }
        public static void Box(Rect position, string text) { drawn.Add("Box \"" + text + "\""); }
        public static bool Button(Rect position, Texture image) { return Pressed(position, "Button " + image.name); }
        public static bool Button(Rect position, string text) { return Pressed(position, "Button \"" + text + "\""); }
        public static void DrawTexture(Rect position, Texture image) { drawn.Add("DrawTexture " + image.name + " " + angle); }

        // True in the frame that a touch ends inside the rect (GUI y counts from the top).
        static bool Pressed(Rect position, string entry)
        {
            drawn.Add(entry);
            return Input.touches.Any(t => t.phase == TouchPhase.Ended
                && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// The pivot is ignored and only the summed angle is kept, which DrawTexture prints. Unity
        /// rotates GUI.matrix around the pivot.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.angle += angle; }
    }
}
