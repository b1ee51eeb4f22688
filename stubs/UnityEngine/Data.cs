// Stand-in for UnityEngine's Debug, PlayerPrefs (kept in a file), JsonUtility (real parsing), script attributes and small enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error, and LogError only adds an "Error: " prefix, unlike Unity,
        /// which writes to its own log and console with a log type.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> values;
        static string path;

        static Dictionary<string, object> Store
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                // Values live in a JSON file named by the PREFS_FILE setting or playerprefs.txt,
                // unlike Unity, which keeps them in a per-platform store.
                path = Engine.Setting("PREFS_FILE") ?? "playerprefs.txt";
                if (!File.Exists(path) || new FileInfo(path).Length == 0) return values;
                try
                {
                    using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
                    foreach (JsonProperty section in doc.RootElement.EnumerateObject())
                        foreach (JsonProperty p in section.Value.EnumerateObject())
                        {
                            if (section.Name == "ints") values[p.Name] = p.Value.GetInt32();
                            else if (section.Name == "floats") values[p.Name] = float.Parse(p.Value.GetString(), CultureInfo.InvariantCulture);
                            else if (section.Name == "strings") values[p.Name] = p.Value.GetString();
                        }
                }
                catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidOperationException)
                {
                    Debug.LogError("PlayerPrefs: unreadable file " + path + ": " + e.Message);
                }
                return values;
            }
        }

        static void Write()
        {
            using var mem = new MemoryStream();
            using (var w = new Utf8JsonWriter(mem, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (string section in new[] { "ints", "floats", "strings" })
                {
                    w.WriteStartObject(section);
                    foreach (KeyValuePair<string, object> kv in values)
                    {
                        if (kv.Value is int i && section == "ints") w.WriteNumber(kv.Key, i);
                        else if (kv.Value is float f && section == "floats") w.WriteString(kv.Key, f.ToString("R", CultureInfo.InvariantCulture));
                        else if (kv.Value is string s && section == "strings") w.WriteString(kv.Key, s);
                    }
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            File.WriteAllText(path, Encoding.UTF8.GetString(mem.ToArray()));
        }

        static T Get<T>(string key, T defaultValue) { lock (gate) return Store.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        /// <summary>
        /// Every set rewrites the whole file at once, and so does every delete, unlike Unity, which
        /// writes to disk only on Save or when the application quits.
        /// </summary>
        static void Set(string key, object value) { lock (gate) { Store[key] = value; Write(); } }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { lock (gate) return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { if (Store.Remove(key)) Write(); } }
        public static void DeleteAll() { lock (gate) { Store.Clear(); Write(); } }
        public static void Save() { lock (gate) { if (Store != null) Write(); } }
        /// <summary>
        /// Unity's PlayerPrefs has no Reload. Here it drops the cache, so the next call reads the
        /// file again.
        /// </summary>
        public static void Reload() { lock (gate) values = null; }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                object o = Activator.CreateInstance(typeof(T), true);
                Fill(o, doc.RootElement);
                return (T)o;
            }
        }

        static void Fill(object o, JsonElement e)
        {
            for (Type t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    if (e.TryGetProperty(f.Name, out JsonElement v) && Read(v, f.FieldType, out object value)) f.SetValue(o, value);
                }
        }

        static bool Read(JsonElement v, Type t, out object value)
        {
            value = null;
            JsonValueKind k = v.ValueKind;
            if (t == typeof(string))
            {
                if (k == JsonValueKind.String) value = v.GetString();
                else if (k == JsonValueKind.Number || k == JsonValueKind.True || k == JsonValueKind.False) value = v.GetRawText();
                return k != JsonValueKind.Object && k != JsonValueKind.Array;
            }
            if (t == typeof(bool))
            {
                if (k == JsonValueKind.True || k == JsonValueKind.False) { value = k == JsonValueKind.True; return true; }
                if (k == JsonValueKind.Number) { value = v.GetDouble() != 0.0; return true; }
                return false;
            }
            if (t.IsEnum || t.IsPrimitive)
            {
                double d;
                if (k == JsonValueKind.Number) d = v.GetDouble();
                else if (k != JsonValueKind.String || !double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
                if (t.IsEnum) { value = Enum.ToObject(t, (long)d); return true; }
                if (t == typeof(float) || t == typeof(double)) { value = Convert.ChangeType(d, t); return true; }
                if (t == typeof(char)) { value = (char)(long)d; return true; }
                try { value = Convert.ChangeType(k == JsonValueKind.Number && v.TryGetInt64(out long l) ? l : Math.Truncate(d), t, CultureInfo.InvariantCulture); return true; }
                catch (OverflowException) { return false; }
            }
            Type elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem != null)
            {
                if (k != JsonValueKind.Array) return false;
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                foreach (JsonElement item in v.EnumerateArray())
                    list.Add(Read(item, elem, out object x) ? x : elem.IsValueType ? Activator.CreateInstance(elem) : null);
                if (t.IsArray) { Array a = Array.CreateInstance(elem, list.Count); list.CopyTo(a, 0); value = a; }
                else value = list;
                return true;
            }
            // Any struct is filled here, with or without [Serializable], while Unity's JsonUtility
            // fills only those custom structs and classes that carry that attribute.
            bool serializable = t.IsValueType || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t));
            if (!serializable || k != JsonValueKind.Object) return false;
            value = Activator.CreateInstance(t, true);
            Fill(value, v);
            return true;
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    /// <summary>
    /// The menu name is discarded here, unlike Unity, which keeps it in componentMenu.
    /// </summary>
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class ExecuteInEditMode : Attribute { }
    public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, tvOS = 31 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
    public enum KeyCode { Escape = 27 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
