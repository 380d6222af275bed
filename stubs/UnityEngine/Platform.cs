// Stand-in for the Unity engine: Debug, Application, PlayerPrefs (kept in a file), SystemInfo,
// Screen, Input (fed by the host), WWW (local files), Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        private static readonly object s_lock = new object();
        private static readonly Queue<string[]> s_mainThreadQueue = new Queue<string[]>();

        /// <summary>where the log lines go (host side); the console by default</summary>
        public static TextWriter att_writer { get; set; } = Console.Out;

        public static void Log(object message) { write(LogType.Log, message); }
        public static void LogWarning(object message) { write(LogType.Warning, message); }
        public static void LogError(object message) { write(LogType.Error, message); }

        public static void LogException(Exception exception)
        {
            emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        private static void write(LogType type, object message)
        {
            emit(type, message == null ? "Null" : message.ToString(), "");
        }

        private static void emit(LogType type, string condition, string trace)
        {
            lock (s_lock)
            {
                att_writer.WriteLine("[" + type + "] " + condition + (trace.Length > 0 ? "\n" + trace : ""));
                att_writer.Flush();
            }
            Application.raiseThreaded(condition, trace, type);
            if (Thread.CurrentThread.ManagedThreadId == Engine.s_mainThreadID) Application.raiseMain(condition, trace, type);
            else lock (s_mainThreadQueue) s_mainThreadQueue.Enqueue(new[] { condition, trace, ((int)type).ToString() });
        }

        internal static void flushMainThread()
        {
            while (true)
            {
                string[] e;
                lock (s_mainThreadQueue)
                {
                    if (s_mainThreadQueue.Count == 0) return;
                    e = s_mainThreadQueue.Dequeue();
                }
                Application.raiseMain(e[0], e[1], (LogType)int.Parse(e[2]));
            }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        private static string s_persistentDataPath;

        public static string productName { get; private set; } = "Slots";
        public static string companyName { get; private set; } = "DefaultCompany";
        public static int targetFrameRate { get; set; } = -1;
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                    s_persistentDataPath = Path.Combine(home, "unity3d", companyName, productName);
                }
                Directory.CreateDirectory(s_persistentDataPath);
                return s_persistentDataPath;
            }
        }

        /// <summary>host side: the player's settings that Unity would read from the build</summary>
        public static void Configure(string product, string persistentPath)
        {
            if (product != null) productName = product;
            s_persistentDataPath = persistentPath;
            PlayerPrefs.reload();
        }

        public static void Quit() { Engine.att_quitRequested = true; }

        internal static void raiseThreaded(string c, string t, LogType type)
        {
            LogCallback cb = logMessageReceivedThreaded;
            if (cb != null) cb(c, t, type);
        }

        internal static void raiseMain(string c, string t, LogType type)
        {
            LogCallback cb = logMessageReceived;
            if (cb != null) cb(c, t, type);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string[]> s_prefs;
        private static readonly object s_lock = new object();

        private static string filePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void reload() { lock (s_lock) s_prefs = null; }

        private static Dictionary<string, string[]> prefs()
        {
            if (s_prefs == null)
            {
                s_prefs = File.Exists(filePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(filePath))
                    : new Dictionary<string, string[]>();
            }
            return s_prefs;
        }

        private static void set(string key, string type, string value)
        {
            lock (s_lock)
            {
                prefs()[key] = new[] { type, value };
                // Each Set writes the whole file at once in this stub, while Unity keeps changes
                // in memory and writes them on Save or on a clean quit.
                Save();
            }
        }

        private static string get(string key, string type)
        {
            lock (s_lock)
            {
                return prefs().TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;
            }
        }

        public static void SetInt(string key, int value) { set(key, "i", value.ToString()); }
        public static void SetString(string key, string value) { set(key, "s", value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = get(key, "i"); return v == null ? defaultValue : int.Parse(v); }
        public static string GetString(string key, string defaultValue = "") { return get(key, "s") ?? defaultValue; }

        public static void Save()
        {
            lock (s_lock)
            {
                File.WriteAllText(filePath, JsonSerializer.Serialize(prefs()));
            }
        }
    }

    public static class SystemInfo
    {
        /// <summary>made once and kept beside the player's data, as a device keeps its id</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "deviceUniqueIdentifier.txt");
                if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(path).Trim();
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed values here that the host may set; Unity reports the real
        /// screen or window size and offers no setter.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = -2;
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>the host feeds keys, mouse and touches (SetKey, SetMouseButton, SetTouches); edges are per frame</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_keysPrev = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_keysNow = new HashSet<KeyCode>();
        private static Touch[] s_touches = new Touch[0];
        private static Touch[] s_touchesNow = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool down) { if (down) s_keys.Add(key); else s_keys.Remove(key); }
        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
        public static void SetTouches(params Touch[] touches) { s_touches = touches; }

        internal static void beginFrame()
        {
            s_keysPrev = s_keysNow;
            s_keysNow = new HashSet<KeyCode>(s_keys);
            s_touchesNow = s_touches;
        }

        internal static void reset()
        {
            s_keys.Clear();
            s_keysPrev.Clear();
            s_keysNow.Clear();
            s_touches = s_touchesNow = new Touch[0];
        }

        public static bool GetKey(KeyCode key) { return s_keysNow.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_keysNow.Contains(key) && !s_keysPrev.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_keysNow.Contains(key) && s_keysPrev.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static int touchCount { get { return s_touchesNow.Length; } }
        public static Touch GetTouch(int index) { return s_touchesNow[index]; }
    }

    /// <summary>reads a local file (path or file:// url) in the background; other urls fail</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Task<byte[]> m_task;

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            m_task = url.Contains("://") && !url.StartsWith("file://")
                ? Task.FromException<byte[]>(new NotSupportedException("only local files are served here: " + url))
                : Task.Run(() => File.ReadAllBytes(path));
        }

        public string url { get; private set; }
        public bool isDone { get { return m_task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return m_task.IsFaulted ? m_task.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return m_task.IsCompletedSuccessfully ? m_task.Result : new byte[0]; } }
        public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
        /// <summary>
        /// Dispose does nothing in this stub and the background read runs on; Unity's Dispose
        /// aborts the request.
        /// </summary>
        public void Dispose() { }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text { get { return new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return m_bytes; } }
    }

    /// <summary>Resources beside the program: a file under Resources/ loads as a TextAsset</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                // Every file whose name matches loads as a TextAsset here, whatever its extension,
                // so asking for any other type gives null; Unity loads the imported asset as its
                // own type, such as a texture or prefab.
                TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = Path.GetFileName(path);
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            }
            return null;
        }
    }
}
