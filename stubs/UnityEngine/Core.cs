// Stand-in for the Unity engine's services: Time, Debug, Application, Screen, Input, PlayerPrefs, Resources, assets and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }
        /// <summary>
        /// Unity advances these itself each frame, but here they move only when the host calls
        /// Advance. So realtimeSinceStartup is the sum of those steps rather than wall-clock time,
        /// and timeSinceLevelLoad never restarts.
        /// </summary>
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>Errors and exceptions logged so far, for the host and the tests.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { lock (Errors) Errors.Add(Convert.ToString(message)); Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        /// <summary>
        /// Does nothing here, while Unity pauses the editor.
        /// </summary>
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        /// <summary>The setting that names the folder of the save (PlayerPrefs and the database).</summary>
        public const string DataPathVariable = "GAME_SAVE_DIR";
        /// <summary>A player, never an editor.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// A fixed text, where Unity gives the version set for the project.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Fixed, where Unity reports the language of the device.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        /// <summary>
        /// Unity gives a folder chosen for each platform. Here it is the folder named by the
        /// GAME_SAVE_DIR setting, or a save folder under the working directory, and it is created
        /// on each read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return Path.GetFullPath(dir);
            }
        }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        /// <summary>As on a desktop: reachable while a network interface other than loopback is up.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                try
                {
                    bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                        && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                    return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                }
                catch (NetworkInformationException) { return NetworkReachability.NotReachable; }
            }
        }
        /// <summary>
        /// Quit only logs, so the program goes on running where Unity would close the player, and
        /// OpenURL likewise opens nothing.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed sizes with setters. Unity's width, height and dpi are read-only and
        /// follow the real window and display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; } = 326f;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Home = 278 }

    /// <summary>No device: no touch, no key, no button; the mouse rests at the origin.</summary>
    public static class Input
    {
        /// <summary>
        /// It is settable here by the host, while Unity's is read-only and follows the real mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool multiTouchEnabled { get; set; }
    }

    /// <summary>Kept in memory and written to a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string[]> values;
        private static string loadedFrom;
        private static bool dirty;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        private static Dictionary<string, string[]> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
                        : new Dictionary<string, string[]>();
                    loadedFrom = file;
                    dirty = false;
                }
                return values;
            }
        }

        private static void Set(string key, string type, string value) { lock (typeof(PlayerPrefs)) { Values[key] = new[] { type, value }; dirty = true; } }
        private static string Get(string key, string type)
        {
            lock (typeof(PlayerPrefs))
            {
                string[] v;
                return Values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
            }
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s", value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
        public static bool HasKey(string key) { lock (typeof(PlayerPrefs)) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (typeof(PlayerPrefs)) { if (Values.Remove(key)) dirty = true; } }
        public static void DeleteAll() { lock (typeof(PlayerPrefs)) { Values.Clear(); dirty = true; } }
        /// <summary>
        /// Unity also saves on quit, but here nothing reaches the file until Save or Flush runs.
        /// </summary>
        public static void Save() { dirty = true; Flush(); }
        internal static void Flush()
        {
            lock (typeof(PlayerPrefs))
            {
                if (!dirty || values == null) return;
                File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
                dirty = false;
            }
        }
    }

    public class TextAsset : Object
    {
        private readonly string contents;
        public TextAsset() { contents = ""; }
        public TextAsset(string text) { contents = text; }
        public string text { get { return contents; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(contents); } }
        /// <summary>As Unity's TextAsset: the text.</summary>
        public override string ToString() { return contents; }
    }

    /// <summary>Reads the game's Resources folder as copied beside the program; art and prefabs come back blank.</summary>
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".csv", ".txt", ".json", ".bytes", ".xml" };
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        private static string TextFile(string path)
        {
            foreach (string ext in TextExtensions)
            {
                string f = Path.Combine(Root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Unity returns null for a path that holds no asset. Here text types give null only when
        /// no file matches, while prefabs and other concrete asset types come back blank for any
        /// path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object found;
            if (cache.TryGetValue(key, out found) && found) return found;
            Object result = Make(path, type);
            if (result != null) cache[key] = result;
            return result;
        }

        private static Object Make(string path, Type type)
        {
            string file = TextFile(path);
            if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            if (type == typeof(GameObject) || type == typeof(Object)) return BlankPrefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return BlankPrefab(path).GetComponent(type);
            if (type.IsAbstract) return null;
            Object art = (Object)Activator.CreateInstance(type, true);
            art.name = Path.GetFileName(path);
            return art;
        }

        /// <summary>A prefab the project does not hold: blank, carrying the MonoBehaviour named as the prefab (in any case) when the program has one, else the screen named UI and the prefab's name (Leader holds UILeader).</summary>
        private static GameObject BlankPrefab(string path)
        {
            string name = Path.GetFileName(path);
            bool was = SceneGraph.buildingAsset;
            SceneGraph.buildingAsset = true;
            try
            {
                GameObject prefab = new GameObject(name, true, true) { blank = true, inventsChildren = true };
                // A prefab named as one of Unity's own tags (the Player) is held with that tag.
                if (name == "Player" || name == "MainCamera") prefab.tag = name;
                Type[] held;
                if (!carried.TryGetValue(path, out held)) held = new[] { ScriptNamed(name) ?? ScriptNamed("UI" + name) };
                foreach (Type script in held) if (script != null) prefab.AddComponent(script);
                return prefab;
            }
            finally { SceneGraph.buildingAsset = was; }
        }

        private static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();
        private static readonly Dictionary<string, Type[]> carried = new Dictionary<string, Type[]>();

        /// <summary>The host's word on what a prefab holds, where the project declares it (its panel tables).</summary>
        public static void PrefabCarries(string path, params Type[] scripts) { carried[path] = scripts; }
        internal static Type ScriptNamed(string name)
        {
            Type t;
            if (scripts.TryGetValue(name, out t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && typeof(MonoBehaviour).IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericType)
                .OrderBy(x => x.Name == name ? 0 : 1).FirstOrDefault();
            scripts[name] = t;
            return t;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        /// <summary>How many blank pieces a sprite sheet holds.</summary>
        private const int SheetLength = 16;
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path);
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                if (!Directory.Exists(dir)) return new Object[0];
                return Directory.GetFiles(dir).Where(f => TextExtensions.Contains(Path.GetExtension(f))).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => (Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
            }
            // Art is blank: a sliced sheet of sprites comes back as a row of blank pieces.
            if (type == typeof(Sprite))
                return Enumerable.Range(0, SheetLength).Select(i => (Object)Load(path + "_" + i, type)).ToArray();
            return new Object[0];
        }

        /// <summary>
        /// Unloads nothing, where Unity frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object asset) { }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Object.FindObjectsOfType<T>(); }
        /// <summary>The scene's components of that type; assets such as materials and textures are not kept, so none of those.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfType<Component>().Where(type.IsInstanceOfType).ToArray(); }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        private Color[] pixels;
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        /// <summary>
        /// Does nothing, where Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(1, 1); t.SetPixel(0, 0, Color.white); return t; } }
    }
    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D();
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = Create(texture, rect, pivot);
            s.pixelsPerUnit = pixelsPerUnit;
            return s;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader, even for a name that no shader has, where Unity returns null.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only the shader and colour, and the floats and other values set on the source
        /// start empty, where Unity's copy takes every property.
        /// </summary>
        public Material(Material source) { shader = source.shader; color = source.color; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetColor(string name, Color value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public void SetInt(string name, int value) { properties[name] = value; }
    }
    public class Font : Object { }
    public class AudioClip : Object { public float length { get; set; } }
    public class Mesh : Object { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class Range : Attribute { public Range(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string item) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
        public RequireComponent(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }
    public interface ISerializationCallbackReceiver { void OnBeforeSerialize(); void OnAfterDeserialize(); }
}
