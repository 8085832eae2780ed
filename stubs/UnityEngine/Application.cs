// Stand-in for the Unity engine's Application, Time, PlayerPrefs, Resources and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }
    public enum SystemLanguage { Chinese, English }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int targetFrameRate = -1;
        public static string loadedLevelName = "";
        static SystemLanguage? language;

        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Unlike Unity's read-only property, this can be set, and until it is, it is guessed once
        /// from LC_ALL or LANG: Chinese for a value starting with zh, otherwise English.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                if (language == null)
                {
                    string l = Environment.GetEnvironmentVariable("LC_ALL");
                    if (string.IsNullOrEmpty(l)) l = Environment.GetEnvironmentVariable("LANG") ?? "";
                    language = l.StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Chinese : SystemLanguage.English;
                }
                return language.Value;
            }
            set { language = value; }
        }
        public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
    }

    public static class Time
    {
        internal static double timeD, fixedTimeD, realtime;
        static bool inFixed;
        static float frameDelta;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;

        public static float time { get { return (float)(inFixed ? fixedTimeD : timeD); } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float realtimeSinceStartup { get { return (float)realtime; } }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            realtime += dt;
            frameDelta = dt * timeScale;
            timeD += frameDelta;
        }
        internal static void BeginFixed() { fixedTimeD += fixedDeltaTime; inFixed = true; }
        internal static void EndFixed() { inFixed = false; }
        internal static void Reset()
        {
            timeD = fixedTimeD = realtime = 0; frameDelta = 0; frameCount = 0; inFixed = false;
            timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        internal static string path;

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[0]), v = Unescape(p[2]);
                if (p[1] == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[1] == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        public static void Save()
        {
            if (path == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t')
                  .Append(Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, object v) { values[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>
        /// Only .wav, .ogg and .mp3 files load here, and any other asset gives null, unlike Unity,
        /// which loads any asset type. Each clip is read once per file path and then reused.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string root = EngineHost.ResourcesPath;
            if (root == null || string.IsNullOrEmpty(path)) return null;
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (ext != ".wav" && ext != ".ogg" && ext != ".mp3") continue;
                if (!cache.TryGetValue(f, out var asset)) cache[f] = asset = AudioClip.FromFile(f);
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            }
            return null;
        }
    }

    public static class Debug
    {
        static string Text(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { EngineHost.Log(Text(message)); }
        public static void LogWarning(object message) { EngineHost.Log("Warning: " + Text(message)); }
        public static void LogError(object message) { EngineHost.Log("Error: " + Text(message)); }
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
