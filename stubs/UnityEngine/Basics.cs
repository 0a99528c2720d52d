// Stand-in for Unity's small static services: Time, Debug, Application, LayerMask, PlayerPrefs,
// Resources, SceneManager, and the asset types (TextAsset, Sprite, Font, Material).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Always timeScale/60, a fixed sixtieth of a second, unlike Unity, where deltaTime is the
        /// measured last frame times timeScale; at timeScale 0.5 each frame here is 0.5/60 ≈ 0.0083
        /// s.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Debug
    {
        internal static Action<string> output = Console.WriteLine;
        public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        /// <summary>
        /// Only stored in this stub and never read, unlike Unity, which paces frames by it.
        /// </summary>
        public static int targetFrameRate { get; set; }
    }

    public struct LayerMask
    {
        internal static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "StageLayer", "BoundaryWalls", "Hitboxes", "Hurtboxes", "Projectiles" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }

    // Kept in a file in the folder the player chooses, written on every change.
    public static class PlayerPrefs
    {
        static string dir = ".";
        static Dictionary<string, string> cache;
        // Read once into memory, as Unity does; choosing the folder (a restart) reads it again.
        internal static string folder { get { return dir; } set { dir = value; cache = null; } }
        static string File_ { get { return Path.Combine(folder, "playerprefs.txt"); } }
        static Dictionary<string, string> Read()
        {
            if (cache != null) return cache;
            Dictionary<string, string> d = cache = new Dictionary<string, string>();
            if (!File.Exists(File_)) return d;
            foreach (string line in File.ReadAllLines(File_))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) d[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
            }
            return d;
        }
        static void Write(string key, string value)
        {
            Dictionary<string, string> d = Read();
            string old;
            if (d.TryGetValue(key, out old) && old == value) return;
            d[key] = value;
            Directory.CreateDirectory(folder);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in d) lines.Add(Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value));
            File.WriteAllLines(File_, lines);
        }
        public static bool HasKey(string key) { return Read().ContainsKey(key); }
        public static string GetString(string key) { string v; return Read().TryGetValue(key, out v) ? v : ""; }
        public static int GetInt(string key) { int i; return int.TryParse(GetString(key), out i) ? i : 0; }
        public static void SetString(string key, string value) { Write(key, value); }
        public static void SetInt(string key, int value) { Write(key, value.ToString()); }
    }

    public static class Resources
    {
        static Dictionary<string, Object> registered = new Dictionary<string, Object>();
        internal static void Register(string path, Object o) { registered[path] = o; }
        internal static void Clear() { registered.Clear(); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (registered.TryGetValue(path, out o)) return systemTypeInstance.IsInstanceOfType(o) ? o : null;
            if (systemTypeInstance != typeof(TextAsset)) return null;
            // Unregistered text is read from a Resources folder beside the built program, taking
            // the first file of any extension, unlike Unity, which loads only assets packed into
            // the build.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                TextAsset t = new TextAsset(File.ReadAllText(f));
                t.name = Path.GetFileName(path);
                return t;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        internal TextAsset(string content) { this.content = content; }
        public string text { get { return content; } }
    }

    public sealed class Sprite : Object { internal Sprite(string name) { this.name = name; } }
    public sealed class Font : Object { internal Font(string name) { this.name = name; } }

    public class Material : Object
    {
        Material() { }
        internal Material(string name, Color color) { this.name = name; this.color = color; }
        public Color color { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { sceneName = Engine.activeScene }; }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
