// Stand-in for the Unity engine, not the engine: the player's frame loop, with time, input and
// scene loading as the scripts see them, and the few calls by which the host drives frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>
        /// One frame's unscaled step, in seconds: 1/64 adds up without rounding.
        /// </summary>
        public const float frameTime = 1f / 64;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<MonoBehaviour> building;
        static string toLoad;
        static float time;
        internal static string sceneName;

        /// <summary>
        /// Set by Application.Quit: the host stops.
        /// </summary>
        public static bool quit { get; internal set; }

        /// <summary>
        /// The loaded scene's objects, children included, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> scene => objects;

        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>
        /// A GameObject outside the scene: its behaviours never run, but it can be instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, null, false);
        }

        /// <summary>
        /// Starts the player anew: time, input and the quit flag reset, and the scene is loaded.
        /// </summary>
        public static void Start(string scene)
        {
            Time.timeScale = 1f;
            time = 0;
            quit = false;
            Input.Next(new KeyCode[0], new KeyCode[0], null);
            Load(scene);
        }

        /// <summary>
        /// One frame: Start for new behaviours, Update on active objects, coroutines whose wait is
        /// over, then the scene load asked for during the frame.
        /// </summary>
        public static void Frame(IEnumerable<KeyCode> pressed = null, IEnumerable<KeyCode> held = null, Vector3? click = null)
        {
            pressed = pressed ?? new KeyCode[0];
            Input.Next(pressed, pressed.Concat(held ?? new KeyCode[0]), click);
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.wake <= time)
                {
                    Step(routine);
                }
            }
            if (toLoad != null)
            {
                Load(toLoad);
            }
        }

        internal static void Request(string scene)
        {
            if (builders.ContainsKey(scene))
            {
                toLoad = scene;
            }
            else
            {
                Debug.Log("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
            }
        }

        static void Load(string scene)
        {
            toLoad = null;
            objects.Clear();
            routines.Clear();
            sceneName = scene;
            building = new List<MonoBehaviour>();
            builders[scene]();
            List<MonoBehaviour> built = building;
            building = null;
            foreach (MonoBehaviour behaviour in built)
            {
                Awaken(behaviour);
            }
        }

        internal static void Enter(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>())
            {
                Created(behaviour);
            }
        }

        /// <summary>
        /// Awake and OnEnable when a behaviour is created; while a scene is built, once it is whole.
        /// </summary>
        internal static void Created(MonoBehaviour behaviour)
        {
            if (building != null)
            {
                building.Add(behaviour);
            }
            else
            {
                Awaken(behaviour);
            }
        }

        static void Awaken(MonoBehaviour behaviour)
        {
            Call(behaviour, "Awake");
            Call(behaviour, "OnEnable");
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                Invoke(behaviour, method, null);
            }
        }

        /// <summary>
        /// A script's exception is logged and the frame goes on, as in Unity.
        /// </summary>
        internal static void Invoke(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Run(IEnumerator routine)
        {
            var started = new Routine { body = routine };
            routines.Add(started);
            Step(started);
        }

        static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.wake = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        class Routine
        {
            public IEnumerator body;
            public float wake;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame's step times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        static bool click;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && click;
        }

        internal static void Next(IEnumerable<KeyCode> pressed, IEnumerable<KeyCode> keys, Vector3? point)
        {
            down = new HashSet<KeyCode>(pressed);
            held = new HashSet<KeyCode>(keys);
            click = point.HasValue;
            mousePosition = point ?? mousePosition;
        }
    }

    /// <summary>
    /// The keys that the scripts read, with Unity's values.
    /// </summary>
    public enum KeyCode
    {
        Tab = 9,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha8 = 56,
        C = 99,
        G = 103,
        I = 105,
        K = 107,
        L = 108,
        M = 109,
        P = 112,
        W = 119,
        X = 120,
        Z = 122,
        LeftShift = 304
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame the loaded scene is replaced by the one its host registered under
        /// that name; an unregistered name logs an error and nothing changes.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Player.Request(sceneName);
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene { name = Player.sceneName };
        }
    }
}
