// Stand-in for the Unity engine (UnityEngine), which can't be had here. It keeps the scene's
// objects and does what the scripts rely on: Awake, Start, Update and OnDestroy, coroutines,
// scene loads at the end of a frame, PlayerPrefs in a file, WWW downloads, a flat
// Physics.Raycast, blank Resources, and audio, URLs and logs printed. Engine is the loop that
// the host drives.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        // The host's scene builders: builds scene n with new GameObjects.
        public static Action<int> buildScene;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static int pendingScene = -1;
        static List<MonoBehaviour> building;
        static List<Routine> routines = new List<Routine>();

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "Update");
            foreach (Routine routine in routines.ToList())
                if (routine.Ready())
                    Step(routine);
            if (pendingScene >= 0)
                Load();
            Input.clicked = false;
            Time.time += FrameTime;
            Thread.Sleep(20);
        }

        // A left click at a world point, taken in the next frame.
        public static void Click(Vector3 point)
        {
            Input.mousePosition = point;
            Input.clicked = true;
        }

        // Runs a callback; an exception is printed and the frame goes on, as the engine does.
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Exception cause = exception is TargetInvocationException ? exception.InnerException : exception;
                Console.WriteLine(cause.GetType().Name + ": " + cause.Message);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null && !behaviour.gone)
                Run(() => info.Invoke(behaviour, null));
        }

        static void Load()
        {
            int scene = pendingScene;
            pendingScene = -1;
            foreach (GameObject gameObject in objects.ToList())
                Object.Destroy(gameObject);
            routines.Clear();
            building = new List<MonoBehaviour>();
            buildScene(scene);
            List<MonoBehaviour> built = building;
            building = null;
            foreach (MonoBehaviour behaviour in built)
                Call(behaviour, "Awake");
        }

        // Components added while a scene is built wake once it is built; others at once.
        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (building != null)
                    building.Add(behaviour);
                else
                    Call(behaviour, "Awake");
            }
        }

        internal static void Destroyed(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                Call(behaviour, "OnDestroy");
        }

        internal static void Start(MonoBehaviour owner, IEnumerator routine)
        {
            Step(new Routine { owner = owner, routine = routine });
        }

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.owner.gone)
                return;
            bool more = false;
            Run(() => more = routine.routine.MoveNext());
            if (more)
                routines.Add(routine);
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;

            public bool Ready()
            {
                if (routine.Current is WaitForSeconds wait)
                    return Time.time >= wait.until;
                if (routine.Current is WWW download)
                    return download.isDone;
                return true;
            }
        }
    }

    public class Object
    {
        public string name;
        bool destroyed;

        internal virtual bool gone
        {
            get { return destroyed; }
        }

        public static void Destroy(Object obj)
        {
            // Destruction is immediate here: the object leaves Engine.objects and OnDestroy runs
            // within this call, whereas Unity destroys at the end of the current frame. A
            // destroyed component also stays in its GameObject's list, whereas Unity removes it.
            if (obj is GameObject gameObject)
                Engine.Destroyed(gameObject);
            obj.destroyed = true;
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            if (a is null || a.gone)
                return b is null || b.gone;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();
        public Transform transform;
        public int layer;

        // An asset, as Resources loads it: not in the scene.
        public GameObject()
        {
            // Unity's parameterless constructor puts an object named New Game Object into the
            // scene. Here only the named constructor adds the object to Engine.objects.
            transform = AddComponent<Transform>();
        }

        public GameObject(string name) : this()
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            // Only the flag changes. No OnEnable or OnDisable runs as in Unity, and no child
            // objects are affected.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.Added(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool gone
        {
            get { return base.gone || gameObject.gone; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Start(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        internal float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    // A real GET of an http:// or file:// URL in the background; text is "" when it fails.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = Task.Run(() => Get(url));
        }

        static byte[] Get(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                return uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).Result;
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(download.Result); }
        }

        public Texture2D texture
        {
            get { return new Texture2D(download.Result); }
        }

        // The download holds no native resources here.
        public void Dispose()
        {
        }
    }

    public class Texture2D : Object
    {
        public int width = 8;
        public int height = 8;

        // The size is read from a PNG header; other data gives the engine's 8 by 8.
        internal Texture2D(byte[] data)
        {
            if (data.Length >= 24 && Encoding.ASCII.GetString(data, 1, 3) == "PNG")
            {
                width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
                height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored, and the sprite keeps only the texture, whereas Unity
            // takes the sprite's area from rect and its pivot point from pivot.
            return new Sprite { texture = texture };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public static Vector2 zero;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        bool muted;

        public bool mute
        {
            get { return muted; }
            set
            {
                if (value != muted)
                    Debug.Log("Sound: " + name + (value ? " muted" : " unmuted"));
                muted = value;
            }
        }

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
                Debug.Log("Sound: " + name + " plays " + clip.name);
        }
    }

    // No art ships: a blank asset named by its path.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            // Unity gives null for a path with no asset and returns the same asset on repeated
            // loads. Here every call gives a new object, so a null check after a load never
            // triggers.
            return new T { name = path };
        }
    }

    public static class PlayerPrefs
    {
        public static string path = "prefs.txt";

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(path))
                return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>
        /// Empty because SetInt already rewrites the file on each call; Unity's Save writes the
        /// modified prefs to disk.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool clicked;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && clicked;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Camera
    {
        public static Camera main = new Camera();

        // A screen point is the world point of the same x and y.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = position };
        }
    }

    public static class Physics
    {
        // Hits the enabled BoxCollider, a unit box, of an active object on a layer in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // maxDistance is ignored, and the first qualifying object in creation order is hit,
            // whereas Unity returns the nearest collider along the ray. For example, layer 8
            // passes a mask of 256, since 1 << 8 is 256.
            GameObject target = Engine.objects.FirstOrDefault(o => o.activeSelf && (layerMask & 1 << o.layer) != 0
                && o.GetComponent<BoxCollider>() is BoxCollider box && box.enabled
                && Math.Abs(o.transform.position.x - ray.origin.x) <= 0.5f && Math.Abs(o.transform.position.y - ray.origin.y) <= 0.5f);
            hitInfo = new RaycastHit { transform = target is null ? null : target.transform };
            return !(target is null);
        }
    }

    public static class LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name with no layer. Here each new name gets the next number
            // from 8 upward, so the first name asked gets 8 and the second 9.
            if (!layers.ContainsKey(layerName))
                layers[layerName] = 8 + layers.Count;
            return layers[layerName];
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        /// <summary>
        /// The value is only stored: Time.time advances by 0.02 each frame whatever it is, whereas
        /// in Unity a timeScale of 0 stops Time.time and WaitForSeconds.
        /// </summary>
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }
}
