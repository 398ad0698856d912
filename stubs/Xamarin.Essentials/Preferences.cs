// Stand-in for Xamarin.Essentials' Preferences: the app's shared preferences, kept in one JSON file
// in the host's app data folder (ANDROID_DATA, else android-host in the temp folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials {
    public static class Preferences {
        static readonly object gate = new object ();
        static Dictionary<string, string> values;

        static string FilePath => Path.Combine (Environment.GetEnvironmentVariable ("ANDROID_DATA") is string root && root.Length > 0
            ? root : Path.Combine (Path.GetTempPath (), "android-host"), "shared_prefs", "xamarin.essentials.json");

        static Dictionary<string, string> Values {
            get {
                if (values == null)
                    values = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath)) : new Dictionary<string, string> ();
                return values;
            }
        }

        public static bool ContainsKey (string key) { lock (gate) return Values.ContainsKey (key); }

        public static void Remove (string key)
        {
            lock (gate) {
                Values.Remove (key);
                Save ();
            }
        }

        public static string Get (string key, string defaultValue) => Read (key, defaultValue, s => s);
        public static bool Get (string key, bool defaultValue) => Read (key, defaultValue, bool.Parse);
        public static int Get (string key, int defaultValue) => Read (key, defaultValue, s => int.Parse (s, CultureInfo.InvariantCulture));

        public static void Set (string key, string value) => Write (key, value);
        public static void Set (string key, bool value) => Write (key, value.ToString ());
        public static void Set (string key, int value) => Write (key, value.ToString (CultureInfo.InvariantCulture));

        static T Read<T> (string key, T defaultValue, Func<string, T> parse)
        {
            lock (gate)
                return Values.TryGetValue (key, out var text) && text != null ? parse (text) : defaultValue;
        }

        // As on Android, setting null removes the key.
        static void Write (string key, string value)
        {
            lock (gate) {
                if (value == null)
                    Values.Remove (key);
                else
                    Values[key] = value;
                Save ();
            }
        }

        static void Save ()
        {
            Directory.CreateDirectory (Path.GetDirectoryName (FilePath));
            File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
        }
    }
}
