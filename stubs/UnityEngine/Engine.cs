// Stand-in for the Unity engine's player loop (Engine, driven by the host program that plays the
// engine's part) and its static services: SceneManager, Input, Screen, Application, PlayerPrefs,
// Resources and Debug. Not Unity; only what the game and its start call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's loop: scenes built by name, frames, the clock and the keys pressed.</summary>
    public static class Engine
    {
        class Timer { public double due; public MonoBehaviour owner; public Action action; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string pendingScene;
        static readonly List<Timer> timers = new List<Timer>();
        static bool building;

        /// <summary>Seconds on the engine's clock; a frame lasts 1 / Application.targetFrameRate.</summary>
        public static double time { get; private set; }
        public static bool quit { get; internal set; }
        public static string activeScene { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Registers the builder that makes the named scene's objects.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object and clears the clock, timers, keys and quit.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) o.Remove();
            timers.Clear();
            keys.Clear();
            pendingScene = activeScene = null;
            quit = false;
            time = 0;
            Application.targetFrameRate = -1;
            Screen.SetResolution(1080, 1920, true);
        }

        /// <summary>Runs one frame in which the key is down.</summary>
        public static void Press(KeyCode key)
        {
            keys.Add(key);
            Step();
        }

        /// <summary>Runs frames for the given seconds of the clock, or until the game quits.</summary>
        public static void Run(double seconds)
        {
            double end = time + seconds - 1e-6;
            while (!quit && time < end) Step();
        }

        /// <summary>One frame: Start then Update of the active behaviours, the timers that are due,
        /// a scene load asked for in the frame, then the clock moves on. True when a scene was loaded.</summary>
        public static bool Step()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, "Update");
            }
            foreach (Timer t in timers.Where(t => t.due <= time + 1e-4).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (ReferenceEquals(t.owner, null) || !t.owner.destroyed) t.action();
            }
            bool loading = pendingScene != null;
            if (loading) LoadPendingScene();
            keys.Clear();
            time += 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            return loading;
        }

        static void LoadPendingScene()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) o.Remove();
            activeScene = scene;
            building = true;
            try { scenes[scene](); }
            finally { building = false; }
            AwakeAll();
        }

        internal static void Schedule(float seconds, MonoBehaviour owner, Action action)
        {
            timers.Add(new Timer { due = time + seconds, owner = owner, action = action });
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake for every behaviour that is active in the hierarchy and not yet awake;
        /// while a scene is being built, only once the whole scene stands.</summary>
        internal static void AwakeAll()
        {
            if (building) return;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        internal static object Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>Reads the text of path (any extension) from the Resources folder beside the build.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) as T;
        }
    }

    /// <summary>Held in memory, read on first use from the file that PLAYERPREFS_PATH names
    /// (PlayerPrefs.txt in the working folder by default), written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3))
                        {
                            values[f[1]] = f[0] == "i" ? int.Parse(f[2]) : f[2];
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteAll() => values = new Dictionary<string, object>();

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame; an unknown name is an error.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded: no scene of that name");
            }
            Engine.pendingScene = sceneName;
        }
    }
}
