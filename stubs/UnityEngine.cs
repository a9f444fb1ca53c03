// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members the game's scripts
// call, plus a player loop that the host and the tests step. Nothing is drawn, played or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public class Object
    {
        /// <summary>Copies the original's object (name, tag, shown) into the scene at a position.</summary>
        public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, which clones every component and child of the original, this copy gets
            // only the name with "(Clone)", the tag, the active flag and the position. The
            // rotation is ignored.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.gameObject.tag };
            copy.SetActive(original.gameObject.activeSelf);
            copy.transform.position = position;
            return copy.transform;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(transform);
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                PlayerLoop.behaviours.Add(behaviour);
            return component;
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        /// <summary>
        /// A tag no object carries gives null here, unlike Unity, which throws for a tag not
        /// defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
    }

    public class Transform : Component
    {
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // This only adds up the parents' local positions; Unity also applies each parent's
            // rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
        /// <summary>
        /// Adds to the Euler angles directly, unlike Unity, which composes a rotation.
        /// </summary>
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Routine { body = routine });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add(new PlayerLoop.Repeat { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(r => r.owner == this && r.method == methodName);
    }

    /// <summary>
    /// The current scene and its frames: each frame calls Start once and then Update on every enabled
    /// behaviour of a shown object, resumes coroutines and calls InvokeRepeating methods.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Routine { public IEnumerator body; public double wakeAt; public int frame; }
        internal class Repeat { public MonoBehaviour owner; public string method; public double due; public float rate; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        static int frameCount;

        /// <summary>Runs one frame of the given real seconds; game time advances by that times Time.timeScale.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            int scene = Application.loads;
            bool Live(MonoBehaviour b) => Application.loads == scene && b.enabled && b.gameObject.activeInHierarchy;
            foreach (var b in behaviours.ToArray())
                if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.ToArray())
                if (Live(b) && b.started) Call(b, "Update");
            foreach (var r in routines.ToArray())
                if (Application.loads == scene && r.frame < frameCount && Time.time >= r.wakeAt - 1e-6 && routines.Remove(r)) Step(r);
            foreach (var r in invokes.ToArray())
                for (; Application.loads == scene && invokes.Contains(r) && Time.time >= r.due - 1e-6; r.due += r.rate)
                    Call(r.owner, r.method);
        }

        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.frame = frameCount;
            r.wakeAt = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        /// <summary>Ends the scene: its behaviours get OnDestroy and its objects, coroutines and invokes go.</summary>
        internal static void Clear()
        {
            foreach (var b in behaviours.ToArray()) Call(b, "OnDestroy");
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear();
        }

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum RuntimePlatform { WindowsEditor, Android }
    public enum KeyCode { Escape }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel, loads;
        public static bool hasQuit;
        /// <summary>Builds scene n; set by the host.</summary>
        public static Action<int> sceneBuilder;

        public static void LoadLevel(int n)
        {
            // The old scene ends and the new one is built inside this call, whereas Unity
            // completes a load in the next frame.
            PlayerLoop.Clear();
            loadedLevel = n;
            loads++;
            sceneBuilder(n);
        }

        public static void Quit() { hasQuit = true; Console.WriteLine("Application.Quit"); }
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which stores them on the
        /// device.
        /// </summary>
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1f, deltaTime;
        public static double time;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string lastTrigger;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void Play(string name) => playing = name;
    }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }
    public class Camera : Behaviour { }
    public class Texture : Object { }
    public class Material { public Texture mainTexture; }
    public class MeshRenderer : Component { public Material material = new Material(); }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Button : Behaviour { }
}
