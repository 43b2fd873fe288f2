// Stand-in for the Unity engine's small services: Time (the simulated clock), Random (seedable),
// Debug (to stderr), PlayerPrefs (in memory), Input, Handheld (no movie), legacy Network, Social
// (a sign-in service where nobody is signed in), Resources (text files), Application,
// SceneManager (asks the example to build the scene), ScriptableObject and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime * timeScale; } }
        /// <summary>
        /// Unity's fixedDeltaTime is its own settable step (0.02 seconds by default), separate from
        /// the frame time. Here it is read-only and equals the engine's frame step, without
        /// timeScale applied.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.deltaTime; } }
        public static float time { get { return (float)Engine.time; } }
        public static int frameCount { get { return Engine.frameCount; } }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Random
    {
        static int currentSeed = Environment.TickCount;
        static System.Random generator = new System.Random(currentSeed);

        public static void InitState(int seed)
        {
            currentSeed = seed;
            generator = new System.Random(seed);
        }

        public static int seed
        {
            get { return currentSeed; }
            set { InitState(value); }
        }

        // max excluded.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        // max included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static float value { get { return (float)(generator.Next(0, 1000001) / 1000000.0); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogFormat(string format, params object[] args) { Console.Error.WriteLine(format, args); }
    }

    // Kept in memory for the life of the process (Engine.Reset keeps them too).
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get; set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        /// <summary>
        /// Always false in this stub, whatever the button, while Unity reports whether that button
        /// went down this frame.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }

        internal static void ResetState()
        {
            mousePosition = Vector3.zero;
            touchCount = 0;
            gyro = new Gyroscope();
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Handheld
    {
        // The last movie asked for (none is played).
        public static string lastMovie;

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            lastMovie = path;
            return true;
        }
    }

    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }

    public struct NetworkPlayer { }

    // Unity's old networking: never started here.
    public static class Network
    {
        public static NetworkPeerType peerType { get; set; } = NetworkPeerType.Disconnected;
        public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
        public static int maxConnections { get; set; }
    }

    public static class Social
    {
        // Achievement progress reported, in order (nothing reaches a server).
        public static readonly List<(string id, double progress)> reported = new List<(string id, double progress)>();

        public static SocialPlatforms.ILocalUser localUser { get; } = new NobodySignedIn();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add((achievementID, progress));
            if (callback != null) callback(false);
        }

        public static void ShowAchievementsUI() { }

        internal static void ResetState() { reported.Clear(); }

        class NobodySignedIn : SocialPlatforms.ILocalUser
        {
            public bool authenticated { get { return false; } }
            public string userName { get { return ""; } }
            public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; } = "";

        public TextAsset() { }
        public TextAsset(string text) { this.text = text ?? ""; }
    }

    public static class Resources
    {
        // The folder Load reads from: "Resources" beside the program, unless set otherwise.
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Text files only: <root>/<path>.<any extension>; null when absent.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(TextAsset) || string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string found = Directory.GetFiles(dir, file + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            if (found == null) return null;
            return (T)(Object)new TextAsset(File.ReadAllText(found)) { name = file };
        }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Does nothing in this stub, while a Unity player build shuts the application down.
        /// </summary>
        public static void Quit() { }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    // ---- attributes of scripts' fields and classes (no effect here but RequireComponent) ----

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : PropertyAttribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;
        public SpaceAttribute() { height = 8f; }
        public SpaceAttribute(float height) { this.height = height; }
    }

    // AddComponent adds these first when the object lacks them.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Builds the named scene's objects; set by the example program.
        public static Action<string> sceneBuilder;

        static string activeScene = "";
        static string pendingName;
        static LoadSceneMode pendingMode;
        static AsyncOperation pendingOperation;

        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }

        public static void LoadScene(string sceneName)
        {
            Request(sceneName, LoadSceneMode.Single, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            Request(sceneName, mode, operation);
            return operation;
        }

        // Loads at the end of the current frame, or at once outside a frame.
        static void Request(string sceneName, LoadSceneMode mode, AsyncOperation operation)
        {
            pendingName = sceneName;
            pendingMode = mode;
            pendingOperation = operation;
            if (!Engine.inFrame) DoPendingLoad();
        }

        internal static void DoPendingLoad()
        {
            if (pendingName == null) return;
            AsyncOperation operation = pendingOperation;
            if (operation != null && !operation.allowSceneActivation)
            {
                operation.progress = 0.9f;   // waits, as Unity does, until activation is allowed
                return;
            }
            string sceneName = pendingName;
            LoadSceneMode mode = pendingMode;
            pendingName = null;
            pendingOperation = null;

            if (mode == LoadSceneMode.Single)
                foreach (GameObject root in Engine.Roots)
                    if (!root.keepOnLoad) Engine.DestroyGameObject(root);
            activeScene = sceneName;
            if (sceneBuilder != null) sceneBuilder(sceneName);
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        internal static void ResetState()
        {
            activeScene = "";
            pendingName = null;
            pendingOperation = null;
        }
    }
}
