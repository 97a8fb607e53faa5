// Stand-in for the Unity engine: the player loop, run a frame at a time by the host, with time,
// input, logging, quitting and scene loading.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: it registers a builder for each scene, opens one and runs
    /// frames.
    /// </summary>
    public static class Player
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static bool running = true;
        internal static string nextScene;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Every object of the current scene goes and the named scene is built.
        /// </summary>
        public static void Open(string name)
        {
            foreach (GameObject gameObject in objects)
                gameObject.destroyed = true;
            objects.Clear();
            Physics.touching.Clear();
            sceneName = name;
            scenes[name]();
        }

        /// <summary>
        /// One frame: trigger contacts, Start for each script not yet started (those created
        /// meanwhile too), Update, then what was destroyed goes and a requested scene loads.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Physics.Step();
            for (bool startedAny = true; startedAny;)
            {
                startedAny = false;
                foreach (MonoBehaviour script in Scripts())
                    if (!script.started && Live(script.gameObject))
                    {
                        script.started = startedAny = true;
                        Call(script, "Start");
                    }
            }
            foreach (MonoBehaviour script in Scripts())
                if (script.started && Live(script.gameObject))
                    Call(script, "Update");
            foreach (GameObject gameObject in objects.FindAll(gameObject => gameObject.destroyed))
            {
                gameObject.transform.Attach(null);
                objects.Remove(gameObject);
            }
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Open(name);
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour script)
                        scripts.Add(script);
            return scripts;
        }

        internal static bool Live(GameObject gameObject)
        {
            return !gameObject.destroyed && gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls a script's method by name, public or private, if it has one; an exception is
        /// logged, as the engine does.
        /// </summary>
        internal static void Call(Component script, string name, params object[] arguments)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    /// <summary>
    /// Set by the host for each frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool[] mouseButton = new bool[3];
        public static bool[] mouseButtonDown = new bool[3];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButton(int button)
        {
            return mouseButton[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonDown[button];
        }

        public static float GetAxis(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Player.running = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame; a name with no builder changes nothing.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Player.scenes.ContainsKey(sceneName))
                Player.nextScene = sceneName;
            else
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
