// Stand-in for Firebase Remote Config: serves the defaults; a fetch succeeds with the values of the JSON file named by the REMOTE_CONFIG_FILE setting, if any.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }
    public enum FetchFailureReason { Throttled, Error }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public struct ConfigValue
    {
        readonly string value;
        public ConfigValue(string value) { this.value = value; }
        public string StringValue => value ?? "";
        public long LongValue => string.IsNullOrEmpty(value) ? 0L : (long)double.Parse(value, CultureInfo.InvariantCulture);
    }

    public static class FirebaseRemoteConfig
    {
        static GameObject session;
        static Dictionary<string, string> defaults, fetched, active;
        static ConfigInfo info;

        // The config lives as long as the app does: a fresh game (Engine.Reset) starts from nothing.
        static void Session()
        {
            if (session != null) return;
            session = new GameObject("FirebaseRemoteConfig");
            session.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(session);
            defaults = new Dictionary<string, string>();
            active = new Dictionary<string, string>();
            fetched = null;
            info = new ConfigInfo();
        }

        public static ConfigInfo Info { get { Session(); return info; } }

        public static void SetDefaults(IDictionary<string, object> values)
        {
            Session();
            defaults = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> kv in values)
                defaults[kv.Key] = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
        }

        public static ConfigValue GetValue(string key, string configNamespace)
        {
            Session();
            // The configNamespace argument is ignored in this stub, so every key comes from one
            // active set and falls back to the defaults.
            return new ConfigValue(active.TryGetValue(key, out string v) || defaults.TryGetValue(key, out v) ? v : null);
        }

        /// <summary>
        /// The cacheExpiration argument is ignored and nothing is ever throttled, so
        /// ThrottledEndTime is never set. The returned task is already complete, unlike the SDK,
        /// whose task finishes only after a request to the Remote Config service.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            Session();
            string file = Engine.Setting("REMOTE_CONFIG_FILE");
            var values = new Dictionary<string, string>();
            try
            {
                if (!string.IsNullOrEmpty(file))
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                            values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is InvalidOperationException || e is UnauthorizedAccessException)
            {
                info.LastFetchStatus = LastFetchStatus.Failure;
                info.LastFetchFailureReason = FetchFailureReason.Error;
                return Task.FromException(e);
            }
            fetched = values;
            info.LastFetchStatus = LastFetchStatus.Success;
            info.FetchTime = DateTime.Now;
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            Session();
            if (fetched == null) return false;
            active = fetched;
            fetched = null;
            return true;
        }
    }
}
