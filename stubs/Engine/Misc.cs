// Stand-in for the game engine (UnityEngine): input, prefs, application, resources, logging, rendering and audio components, attributes, events, UI text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
        Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian,
        Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration { get; set; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        /// <summary>
        /// A name never set gives 0 here; Unity throws an ArgumentException for an axis not set up
        /// in its input settings.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
    }

    // Kept in one file beside (not inside) persistentDataPath as key -> [type, value], loaded lazily, saved on each change.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string[]> data;

        static string FilePath { get { return Application.persistentDataPath.TrimEnd('/', '\\') + ".prefs"; } }
        static Dictionary<string, string[]> Data
        {
            get
            {
                if (data == null)
                    data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
                return data;
            }
        }
        /// <summary>
        /// Unity instead keeps changes in memory until PlayerPrefs.Save or quit, so a crash there
        /// can lose them.
        /// </summary>
        static void Set(string key, string type, string value) { Data[key] = new[] { type, value }; Save(); }
        static string Get(string key, string type) { return Data.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null; }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed to English unless a test sets it; Unity reports the device's language and offers
        /// no setter.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        // GAME_DATA, else a folder in the temp dir; made at the first read after a start, as the engine makes it at launch.
        internal static string madePath;
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-data");
                if (madePath != path) Directory.CreateDirectory(madePath = path);
                return path;
            }
        }

        public static void Quit()
        {
            StandIn.quitCalled = true;
            StandIn.Broadcast("OnApplicationQuit");
        }
        /// <summary>
        /// Only records the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { StandIn.openedUrls.Add(url); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    // Reads the Resources/ folder beside the running assembly: text files become TextAssets.
    public static class Resources
    {
        static readonly string[] texts = { ".txt", ".csv", ".json", ".xml", ".bytes" };
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static TextAsset Read(string file)
        {
            return Array.IndexOf(texts, Path.GetExtension(file).ToLowerInvariant()) < 0 ? null
                : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }

        /// <summary>
        /// Returns only files whose extension is in texts, as TextAssets; Unity loads every asset
        /// type under the path.
        /// </summary>
        public static Object[] LoadAll(string path)
        {
            var list = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    TextAsset t = Read(file);
                    if (t != null) list.Add(t);
                }
            return list.ToArray();
        }
        /// <summary>
        /// Unloads nothing and returns an operation already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed 1280 by 720 and settable; Unity's width and height report the real screen and
        /// cannot be set.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    // Plain numbers of a mid-range phone; settable for tests.
    public static class SystemInfo
    {
        public static int graphicsMemorySize { get; set; } = 1024;
        public static int graphicsShaderLevel { get; set; } = 45;
        public static int systemMemorySize { get; set; } = 3072;
        public static int processorCount { get; set; } = Environment.ProcessorCount;
    }

    public static class QualitySettings
    {
        // Six levels, as the engine's defaults (Fastest .. Fantastic).
        static int level = 3;
        public static int GetQualityLevel() { return level; }
        /// <summary>
        /// The applyExpensiveChanges argument is ignored.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, 5); }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f);
        public static float fogDensity { get; set; } = 0.01f;
        public static Material skybox { get; set; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Keeps only the texture; rect and pivot are ignored, unlike Unity, which builds the
        /// sprite from them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Material() { }
        public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }

        public Color color { get { return props.TryGetValue("_Color", out object c) ? (Color)c : Color.white; } set { props["_Color"] = value; } }
        public Texture mainTexture { get { return props.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } set { props["_MainTex"] = value; } }
        public void SetFloat(string name, float value) { props[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool own;

        public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
        // Reading material gives this renderer its own copy, as the engine does.
        public Material material
        {
            get
            {
                if (!own && shared != null) shared = new Material(shared) { name = shared.name + " (Instance)" };
                own = true;
                return shared;
            }
            set { shared = value; own = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.objects)
                    if (go.live && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((v.x / (h * aspect) + 1f) * 0.5f * Screen.width, (v.y / h + 1f) * 0.5f * Screen.height, v.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets a flag and plays no sound; isPlaying stays true until Stop, while Unity clears
        /// it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        // IK poses drive the renderer's bones, which the stand-in doesn't draw.
        public void SetIKPosition(AvatarIKGoal g, Vector3 p) { }
        public void SetIKRotation(AvatarIKGoal g, Quaternion r) { }
        public void SetIKPositionWeight(AvatarIKGoal g, float w) { }
        public void SetIKRotationWeight(AvatarIKGoal g, float w) { }
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
        public float fadeSpeed = 3f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        // Particles asked for by Emit, counted.
        public int emitted { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Emit(int count) { emitted += count; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Always succeeds and stores any name; Unity returns false when the name is not an exposed
        /// parameter of the mixer.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
