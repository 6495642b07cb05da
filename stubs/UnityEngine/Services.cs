// Stand-in for the game engine (UnityEngine): Time, Input, KeyCode, PlayerPrefs, Debug, Application, Resources, TextAsset, WWW and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double CurrentTime;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            CurrentTime += deltaTime;
        }

        internal static void Reset()
        {
            CurrentTime = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> Pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);

        /// <summary>
        /// Stand-in extra, not engine API: the key reads as pressed during the next frame step.
        /// </summary>
        public static void Press(KeyCode key) => Pending.Add(key);

        internal static void BeginFrame()
        {
            Down.Clear();
            Down.UnionWith(Pending);
            Pending.Clear();
        }

        internal static void EndFrame() => Down.Clear();

        internal static void Reset()
        {
            Pending.Clear();
            Down.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
    }

    // Kept in memory and in playerprefs.json under Application.persistentDataPath; Save writes the file.
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;
        private static string _loadedFrom;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        // Loaded on first use, and again if the data folder changes.
        private static Store Data
        {
            get
            {
                var path = FilePath;
                if (_store != null && _loadedFrom == path)
                    return _store;
                _loadedFrom = path;
                _store = new Store();
                if (File.Exists(path))
                {
                    try
                    {
                        _store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store();
                    }
                    catch (JsonException e)
                    {
                        Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message);
                    }
                }
                return _store;
            }
        }

        private static void Remove(Store data, string key)
        {
            data.Ints.Remove(key);
            data.Strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.Ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var data = Data;
            Remove(data, key);
            data.Ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
            => Data.Strings.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetString(string key, string value)
        {
            var data = Data;
            Remove(data, key);
            data.Strings[key] = value;
        }

        public static bool HasKey(string key)
        {
            var data = Data;
            return data.Ints.ContainsKey(key) || data.Strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            var data = Data;
            data.Ints.Clear();
            data.Strings.Clear();
        }

        public static void Save()
        {
            var data = Data;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        /// <summary>
        /// A fixed value, unlike Unity, which returns the bundle identifier set for the build.
        /// </summary>
        public static string identifier => "com.example.game";

        // Android unless GAME_PLATFORM names another member (read on each call).
        public static RuntimePlatform platform
        {
            get
            {
                var name = Environment.GetEnvironmentVariable("GAME_PLATFORM");
                return !string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out RuntimePlatform value) && Enum.IsDefined(typeof(RuntimePlatform), value)
                    ? value
                    : RuntimePlatform.Android;
            }
        }

        /// <summary>
        /// Taken from GAME_DATA_PATH, or else a game folder under the local application data
        /// folder, and the folder is created on every read; Unity instead derives the path from the
        /// platform and the company and product names.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Stand-in extra, not engine API: the last URL given to OpenURL.
        /// </summary>
        public static string LastOpenedUrl { get; private set; }

        /// <summary>
        /// Only records and prints the URL, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            LastOpenedUrl = url;
            Console.WriteLine("Open URL: " + url);
        }

        /// <summary>
        /// Prints and saves the prefs but leaves the process running, unlike Unity, which shuts the
        /// player down and ignores the call in the editor.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            PlayerPrefs.Save();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset()
        {
            text = string.Empty;
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; set; }
        public override string ToString() => text;
    }

    // Text assets are read from Resources/<path>.json (or .txt, .bytes) next to the running assembly.
    public static class Resources
    {
        /// <summary>
        /// Only types that a TextAsset can be assigned to load here, Object itself included, and
        /// each call reads the file afresh; any other type gives null, unlike Unity, which loads
        /// any kind of asset from its Resources folders.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
                return null;
            // The empty extension comes last, so a path that already names its full file still
            // matches.
            foreach (var extension in new[] { ".json", ".txt", ".bytes", "" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
            }
            return null;
        }
    }

    public class WWW
    {
        // Form encoding, as the engine does: spaces become '+'.
        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }
}
