// Stand-in for the Unity engine (UnityEngine), which can't be had here: not the engine, only the
// members that the scripts in src/ call and the few that the example host needs to play the engine's
// part (building scenes, running frames, setting input). Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // The copy keeps the original's name, while Unity adds "(Clone)", and only GameObjects
            // can be copied here.
            var copy = (original as GameObject).Clone();
            Engine.Activate(copy);
            return copy as T;
        }

        /// <summary>
        /// A GameObject is only detached from its parent or the roots, at once, while Unity
        /// destroys it at the end of the frame. A component passed in is ignored, while Unity
        /// removes it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.transform.Detach();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => Engine.roots.Contains(transform.root.gameObject);

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, while Unity gives objects made with new
            // GameObject a plain Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs when a component is added, while Unity calls them at once
            // on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        // Depth first, this object included, active objects only.
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<Transform>()).FirstOrDefault(t => t.name == name)?.gameObject;
        }

        public void SendMessage(string methodName)
        {
            if (components.ToArray().Count(c => c is MonoBehaviour && Engine.Call(c, methodName)) == 0)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Clone()
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            var rect = (RectTransform)copy.transform;
            rect.localPosition = transform.localPosition;
            rect.localScale = transform.localScale;
            rect.sizeDelta = ((RectTransform)transform).sizeDelta;
            rect.offsetMax = ((RectTransform)transform).offsetMax;
            foreach (var component in components.Skip(1))
                copy.components.Add(component.CloneFor(copy));
            foreach (var child in transform.children)
                child.gameObject.Clone().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored and local values never change, while Unity with true
        /// adjusts them to keep the world position.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Detach();
            this.parent = parent;
            if (parent == null) Engine.roots.Add(gameObject);
            else parent.children.Add(this);
        }

        internal void Detach()
        {
            if (parent == null) Engine.roots.Remove(gameObject);
            else parent.children.Remove(this);
            parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 offsetMax;
        /// <summary>
        /// Width and height are just sizeDelta; in Unity they also depend on the anchors and match
        /// sizeDelta only when the anchors meet.
        /// </summary>
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

    public struct Rect
    {
        public float width, height;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    // The player loop: the host loads scenes and runs frames through it.
    public static class Engine
    {
        public static List<GameObject> roots = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static bool loading;

        // Calls a message if the object has it; an exception in it is printed and the frame goes on.
        internal static bool Call(object target, string method)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info == null) return false;
            try { info.Invoke(target, null); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            return true;
        }

        // Awake when first active, OnEnable on each activation.
        internal static void Activate(GameObject go)
        {
            if (loading || !go.inScene) return;
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                Call(b, "OnEnable");
            }
        }

        static bool Live(MonoBehaviour b) => b.gameObject.activeInHierarchy && b.gameObject.inScene;

        public static void Frame()
        {
            SceneManagement.SceneManager.Advance();
            var behaviours = roots.ToArray().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).ToArray();
            foreach (var b in behaviours)
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours)
                if (b.started && Live(b)) Call(b, "Update");
            // A coroutine steps once a frame; one that waits on a load steps when the load is done.
            foreach (var c in coroutines.ToArray())
                if (!c.owner.gameObject.inScene || (!(c.routine.Current is AsyncOperation { isDone: false }) && !c.routine.MoveNext()))
                    coroutines.Remove(c);
            foreach (var b in behaviours)
                if (b.started && Live(b)) Call(b, "LateUpdate");
            Input.keys.Clear();
            Input.touches = new Touch[0];
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds a frame, while Unity measures the real time between frames.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class ScreenCapture
    {
        // No renderer here: a blank 1x1 PNG stands for the screen.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
        }
    }

    public static class Resources
    {
        // The Resources folder beside the build: NAME.txt is a TextAsset, NAME.png a Sprite.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt")) return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
            if (File.Exists(file + ".png")) return new Sprite { name = path };
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    // The host sets keys and touches for one frame.
    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float f) => Math.Abs(f);

        public static float DeltaAngle(float current, float target)
        {
            float delta = ((target - current) % 360 + 360) % 360;
            return delta > 180 ? delta - 360 : delta;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        public static float Angle(Vector2 from, Vector2 to)
        {
            // A zero-length vector gives NaN here, while Unity returns 0.
            return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / (from.magnitude * to.magnitude), -1, 1)) * 180 / Math.PI);
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            var d = target - current;
            float m = d.magnitude;
            if (m <= maxDistanceDelta) return target;
            return new Vector2(current.x + d.x / m * maxDistanceDelta, current.y + d.y / m * maxDistanceDelta);
        }

        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => $"({x}, {y}, {z})";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public static class SceneManager
    {
        // The scenes that the host registers by name: each builds its objects as a scene file holds them.
        public static Dictionary<string, UnityAction> scenes = new Dictionary<string, UnityAction>();
        static AsyncOperation pending;

        /// <summary>
        /// The scene is replaced during this call, while Unity finishes a LoadScene in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            var build = scenes[sceneName];
            Engine.roots.RemoveAll(r => !r.kept);
            int first = Engine.roots.Count;
            Engine.loading = true;
            build();
            Engine.loading = false;
            foreach (var root in Engine.roots.Skip(first).ToArray()) Engine.Activate(root);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return pending = new AsyncOperation { scene = sceneName };
        }

        // Each frame the pending load goes on; once done, its scene replaces this one.
        internal static void Advance()
        {
            if (pending == null) return;
            // Progress rises by 0.5 a frame, so the load finishes in the second frame after
            // LoadSceneAsync, not after real loading time as in Unity.
            pending.progress += 0.5f;
            if (pending.progress < 1) return;
            pending.isDone = true;
            var name = pending.scene;
            pending = null;
            LoadScene(name);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
    }
}
