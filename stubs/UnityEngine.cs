// A plain stand-in for the Unity engine, not a rebuild: it holds the game objects and runs the
// scripts as the engine's player does (Awake, Start, Update, coroutines, mouse events, scene
// loads), with no rendering, physics or real sound. Devices report on standard output, one line
// each. Player is the part that the host drives; it is no Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public enum KeyCode { Escape = 27 }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        // As the engine's console shows an exception that a script threw.
        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static double time;
        internal static int frameCount;
    }

    /// <summary>The pointer, its button and the keys, as the host's part sets them.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool mouseHeld;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        /// <summary>The keys pressed since the last frame ended.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool down, wasHeld;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static string bundleIdentifier = "";
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
        public static void Quit() { Console.WriteLine("quit"); Player.Quit = true; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Destroys at the end of the frame; a null is ignored.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Player.destroying.Add(obj);
        }

        /// <summary>Keeps a root object, with its children, across scene loads.</summary>
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        /// <summary>A component of that type on an active object, or null.</summary>
        public static T FindObjectOfType<T>() where T : Component => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Clone(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            return copy;
        }

        // Copies the object, its children and its components' field values, as a prefab is copied.
        static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(component.GetType(), true);
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(made, field.GetValue(component));
                }
                copy.Attach(made);
            }
            foreach (Transform child in original.transform.children.ToArray())
                Clone(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        // The live objects of the loaded scene and the kept ones, in the order they were made.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            all.Add(this);
            Attach(transform);
            foreach (Type type in components) AddComponent(type);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>An active object by name, else null.</summary>
        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(required.type) == null) AddComponent(required.type);
            }
            return Attach((Component)Activator.CreateInstance(componentType, true));
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour && activeInHierarchy) Player.Awake(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public void SendMessage(string methodName) => Send(methodName, null, true);

        public void SendMessage(string methodName, object value) => Send(methodName, value, true);

        /// <summary>Calls the method, private ones included, on every script of the object.</summary>
        internal void Send(string methodName, object value, bool requireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, Player.Methods);
                if (method == null) continue;
                received = true;
                Player.Safe(() => method.Invoke(script, method.GetParameters().Length == 1 ? new[] { value } : null));
            }
            if (!received && requireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Positions compose through the parents by translation and scale; angles are the object's
    /// own.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get; set; }
        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => new Routine(this, routine).Step();

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Player.Methods).Invoke(this, null));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    class Routine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator body;
        double resumeAt;
        int frame;

        internal Routine(MonoBehaviour owner, IEnumerator body)
        {
            this.owner = owner;
            this.body = body;
            Player.routines.Add(this);
        }

        /// <summary>Runs the body to its next yield: null waits a frame, WaitForSeconds its time.</summary>
        internal void Step()
        {
            bool more = false;
            frame = Time.frameCount;
            Player.Safe(() => more = body.MoveNext());
            if (!more) Player.routines.Remove(this);
            resumeAt = Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal void Resume()
        {
            if (!GameObject.all.Contains(owner.gameObject) || !owner.gameObject.components.Contains(owner)) Player.routines.Remove(this);
            else if (Time.frameCount > frame && Time.time + 1e-6 >= resumeAt) Step();
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>Its box is the object's position and scale.</summary>
    public class BoxCollider : Component { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>The screen's origin is the camera's centre, one pixel a world unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() => Console.WriteLine((loop ? "music: " : "sound: ") + clip.name);
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine("particles: " + name);
    }

    /// <summary>
    /// Holds the bools that the scripts set. A clip tied to one of them sends its event method
    /// to its object once it has played its length with the bool on, as an animation event at
    /// the clip's end does; turning the bool off starts the clip again.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string clipBool, clipEvent;
        public float clipLength;
        float played;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (name == clipBool && !value) played = 0;
        }

        void Update()
        {
            if (clipBool == null || !bools.GetValueOrDefault(clipBool)) return;
            played += Time.deltaTime;
            if (played >= clipLength && played - Time.deltaTime < clipLength) gameObject.SendMessage(clipEvent);
        }
    }

    /// <summary>The player loop and the build settings that the host's part drives.</summary>
    public static class Player
    {
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>One scene builder a build index.</summary>
        public static readonly List<Action> BuildSettings = new List<Action>();
        public static bool Quit;
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static GameObject pressed;

        /// <summary>Any object by name, inactive ones included, for the host's commands.</summary>
        public static GameObject FindAny(string name) => GameObject.all.Find(g => g.name == name);

        /// <summary>Takes an object out of the scene, as a prefab asset that is only copied.</summary>
        public static void Prefab(GameObject asset) => Remove(asset);

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            if (SceneManagement.SceneManager.requested is int index)
            {
                SceneManagement.SceneManager.requested = null;
                Load(index);
            }
            foreach (Behaviour behaviour in Behaviours().Where(b => !b.started))
            {
                Awake(behaviour);
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Mouse();
            foreach (Behaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToArray()) routine.Resume();
            foreach (Object obj in destroying.ToArray()) Remove(obj);
            destroying.Clear();
            Input.keysDown.Clear();
        }

        static List<Behaviour> Behaviours() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        internal static void Awake(Behaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        static void Call(Behaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, Methods, null, Type.EmptyTypes, null);
            if (method != null) Safe(() => method.Invoke(behaviour, null));
        }

        /// <summary>An exception that a script throws is printed, and the frame goes on.</summary>
        internal static void Safe(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // The button going down over an object with a collider sends it OnMouseDown, then
        // OnMouseDrag each frame while held, and OnMouseUp at release.
        static void Mouse()
        {
            Input.down = Input.mouseHeld && !Input.wasHeld;
            bool up = !Input.mouseHeld && Input.wasHeld;
            Input.wasHeld = Input.mouseHeld;
            if (pressed != null && !GameObject.all.Contains(pressed)) pressed = null;
            if (Input.down)
            {
                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pressed = GameObject.all.LastOrDefault(g => g.activeInHierarchy && g.GetComponent<BoxCollider>() != null && Hit(g.transform, point));
                pressed?.Send("OnMouseDown", null, false);
            }
            else if (Input.mouseHeld) pressed?.Send("OnMouseDrag", null, false);
            else if (up)
            {
                pressed?.Send("OnMouseUp", null, false);
                pressed = null;
            }
        }

        static bool Hit(Transform box, Vector3 point)
        {
            Vector3 centre = box.position, size = box.lossyScale;
            return Math.Abs(point.x - centre.x) <= Math.Abs(size.x) / 2 && Math.Abs(point.y - centre.y) <= Math.Abs(size.y) / 2;
        }

        // Every object but the kept ones is destroyed, then that index's builder runs.
        static void Load(int index)
        {
            if (index < 0 || index >= BuildSettings.Count)
            {
                Debug.Log("Scene with build index " + index + " couldn't be loaded: it is not in the build settings");
                return;
            }
            foreach (GameObject g in GameObject.all.ToArray())
            {
                Transform root = g.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.kept) Remove(g);
            }
            SceneManagement.SceneManager.active = index;
            Console.WriteLine("scene: " + index);
            BuildSettings[index]();
        }

        static void Remove(Object obj)
        {
            if (obj is Component component) component.gameObject.components.Remove(component);
            if (!(obj is GameObject g)) return;
            g.transform.parent?.children.Remove(g.transform);
            foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
            GameObject.all.Remove(g);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load takes effect at the start of the next frame; of several, the last wins.</summary>
    public static class SceneManager
    {
        internal static int active = -1;
        internal static int? requested;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    // The scripts only name this namespace with `using`; a namespace needs a type to be named.
    internal static class Namespace { }
}
