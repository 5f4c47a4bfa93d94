// Stand-in for the Unity engine (UnityEngine): Resources (files under Resources.Root; tables as
// JSON filled by field name like Unity's JSON utility, other assets as blank placeholders),
// Application, Screen, Input and GUI (set by the host), Debug (to the console) and the attributes
// the scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, tables load from a .json file filled by field name, and other assets are blank
    /// objects that exist only to mark that a file of that name is present.
    /// </summary>
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<(string, Type), Object> _cache = new Dictionary<(string, Type), Object>();

        internal static void Reset() => _cache.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (_cache.TryGetValue((path, systemTypeInstance), out Object o) && o != null) return o;
            o = LoadNew(path, systemTypeInstance);
            if (o != null) _cache[(path, systemTypeInstance)] = o;
            return o;
        }

        static Object LoadNew(string path, Type type)
        {
            string full = Path.Combine(Root, path), dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(full + ".json")) return null;
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                so.name = file;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(full + ".json")))
                    Fill(so, doc.RootElement, 0);
                return so;
            }
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, file + ".*").Length == 0) return null;
            // For GameObject or Object requests, any file with this name gives a blank GameObject,
            // unlike Unity, which returns the asset stored there.
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(file, true);
            if (type == typeof(Texture)) type = typeof(Texture2D);
            // Component types give null here, unlike Unity, which returns that component from the
            // root of a loaded prefab.
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = file;
            return asset;
        }

        static void Fill(object target, JsonElement e, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            for (Type t = target.GetType(); t != null && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || !Cloner.IsSerializedField(f) || !Cloner.IsSerializable(f.FieldType)) continue;
                    if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, Convert(v, f.FieldType, depth));
                }
        }

        static object Convert(JsonElement v, Type t, int depth)
        {
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.GetRawText();
            if (typeof(Object).IsAssignableFrom(t)) return v.ValueKind == JsonValueKind.String ? Load(v.GetString(), t) : null;
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(float) || t == typeof(double)) return System.Convert.ChangeType(v.GetDouble(), t);
            if (t.IsPrimitive) return System.Convert.ChangeType(v.TryGetInt64(out long l) ? l : (long)v.GetDouble(), t);
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in v.EnumerateArray()) items.Add(Convert(item, et, depth + 1));
                if (t.IsArray)
                {
                    Array a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (depth > 10) return null;
            object n = Activator.CreateInstance(t, true);
            Fill(n, v, depth + 1);
            return n;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public static class Application
    {
        /// <summary>
        /// These can be set and start from fixed defaults, unlike Unity, where all four are
        /// read-only values that come from the device and the build.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version { get; set; } = "1.0";
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        const int DefaultWidth = 1280, DefaultHeight = 720;
        public static int width { get; private set; } = DefaultWidth;
        public static int height { get; private set; } = DefaultHeight;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// The new size applies at once, unlike Unity, where the switch takes effect only after the
        /// current frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
        internal static void Reset() { SetResolution(DefaultWidth, DefaultHeight, true); sleepTimeout = SleepTimeout.SystemSetting; }
    }

    /// <summary>
    /// Only a subset, numbered in sequence, unlike Unity's KeyCode, whose values follow character
    /// codes, so integer casts give other numbers.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2
    }

    // Keys and the mouse as the host sets them; Down/Up compare with the previous frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>(), _last = new HashSet<KeyCode>();
        static bool _mouse, _mouseLast;
        public static Vector3 mousePosition { get; private set; }

        public static void SetKey(KeyCode key, bool down) { if (down) _keys.Add(key); else _keys.Remove(key); }
        public static void SetMouse(Vector3 position, bool buttonDown) { mousePosition = position; _mouse = buttonDown; }

        public static bool GetKey(KeyCode key) => _keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key) && !_last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !_keys.Contains(key) && _last.Contains(key);
        /// <summary>
        /// Only button 0 is tracked, and buttons 1 and 2 always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && _mouse && !_mouseLast;
        public static bool GetMouseButtonUp(int button) => button == 0 && !_mouse && _mouseLast;

        internal static void EndFrame() { _last.Clear(); _last.UnionWith(_keys); _mouseLast = _mouse; }
        internal static void Reset() { _keys.Clear(); _last.Clear(); _mouse = _mouseLast = false; mousePosition = Vector3.zero; }
    }

    // Immediate-mode GUI: nothing is drawn; a button reports the host's click on its text once.
    public static class GUI
    {
        static readonly List<string> _clicks = new List<string>();
        public static void Click(string text) => _clicks.Add(text);
        /// <summary>
        /// The rectangle is ignored, so buttons with the same text share the host's clicks, and
        /// each queued click answers one call.
        /// </summary>
        public static bool Button(Rect position, string text) => _clicks.Remove(text);
        internal static void Reset() => _clicks.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The context is ignored here, while Unity uses it to highlight the object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
}
