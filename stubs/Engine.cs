// Stand-in for the Unity engine, not Unity itself: the player loop, time, input, saved settings, scenes and the app.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side of the engine: the scenes it can build, the input of the next frame, and the frame itself.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static int? sceneToLoad;

        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int scene = -1;
        public static bool quit;
        // the input of the next frame
        public static KeyCode? keyDown, keyUp;
        public static Touch[] touches = new Touch[0];

        // takes the object and its children out of the scene, to be copied in by Instantiate
        public static void Prefab(GameObject obj)
        {
            obj.prefab = true;
            objects.Remove(obj);
            foreach (var child in obj.transform.children)
                Prefab(child.gameObject);
        }

        // a new game: no objects, no pending work, time and the quit request as at start
        public static void Reset()
        {
            foreach (var obj in objects.ToArray())
                Remove(obj);
            coroutines.Clear();
            destroys.Clear();
            Physics.contacts.Clear();
            (sceneToLoad, scene, quit, Time.time, Time.timeScale) = (null, -1, false, 0, 1);
        }

        // none once the game has quit
        public static void Frame(float seconds = 1f / 30)
        {
            if (quit)
                return;
            frame++;
            if (sceneToLoad is int next)
            {
                sceneToLoad = null;
                foreach (var obj in objects.Where(o => !o.keep).ToArray())
                    Remove(obj);
                scene = next;
                scenes[next]();
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Awake();
            foreach (var behaviour in Behaviours().Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate is sent exactly once per frame here, whatever the frame length, unlike
            // Unity, which runs it on a fixed 0.02 s step and so may send it zero or several times
            // in one frame.
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            // A coroutine stops here only when its owner is destroyed; one whose object is
            // switched off goes on stepping, unlike Unity, which stops coroutines when their
            // object is deactivated.
            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.owner || (frame > coroutine.frame && Time.time >= coroutine.resume && !coroutine.Step()))
                    coroutines.Remove(coroutine);
            Broadcast("LateUpdate");
            foreach (var due in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(due);
                Remove(due.obj);
            }
            (keyDown, keyUp, touches) = (null, null, new Touch[0]);
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);

        static MonoBehaviour[] Behaviours() => objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        internal static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        // new behaviours on active objects, enabled or not
        internal static void Awake()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        static void Broadcast(string message)
        {
            foreach (var behaviour in Behaviours())
                if (behaviour.started && Live(behaviour))
                    Send(behaviour, message);
        }

        // calls the method of that name, private too; an exception is printed and the frame goes on
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{e.InnerException.GetType().Name}: {e.InnerException.Message} ({key.Item1.Name}.{message})");
            }
        }

        // the object and its children go
        internal static void Remove(GameObject obj)
        {
            if (obj.destroyed)
                return;
            foreach (var child in obj.transform.children.ToArray())
                Remove(child.gameObject);
            obj.transform.parent?.children.Remove(obj.transform);
            // No OnDestroy or OnDisable message is sent here, unlike Unity, which calls OnDestroy
            // on the object's scripts when it goes.
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // scaled
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Tab, Space, Escape, P }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches => Engine.touches;

        /// <summary>
        /// Only one key can be down and one up in a frame here, unlike Unity, which tracks every
        /// key separately.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
        public static bool GetKeyUp(KeyCode key) => Engine.keyUp == key;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live only in memory and are lost when the process ends, unlike Unity, which
        /// saves them to disk between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// Nothing opens here, unlike Unity, which opens the address in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("open " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        // nothing is drawn here
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // at the next frame
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
