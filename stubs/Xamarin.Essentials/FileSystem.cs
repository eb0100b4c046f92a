// Device stand-in for Xamarin.Essentials (the served package throws off a device): the app's data folder and saved preferences.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        private static string appDataDirectory = Path.Combine(Path.GetTempPath(), "MelvaDex-appdata");

        /// <summary>The app-private data folder; the host sets it. It exists once read.</summary>
        public static string AppDataDirectory
        {
            get
            {
                Directory.CreateDirectory(appDataDirectory);
                return appDataDirectory;
            }
            // Xamarin.Essentials gives this property no setter, because the platform fixes the
            // folder.
            set => appDataDirectory = value;
        }
    }

    /// <summary>Key/value settings saved as JSON in AppDataDirectory/preferences.json.</summary>
    public static class Preferences
    {
        private static readonly object Gate = new object();
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        /// <summary>
        /// Values are held only as strings in one JSON file, and only these overloads exist,
        /// whereas Xamarin.Essentials Preferences also has ContainsKey, Remove, shared-name and
        /// DateTime overloads.
        /// </summary>
        public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, bool.Parse);
        public static string Get(string key, string defaultValue) => Get(key, defaultValue, s => s);
        public static int Get(string key, int defaultValue) => Get(key, defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));
        public static long Get(string key, long defaultValue) => Get(key, defaultValue, s => long.Parse(s, CultureInfo.InvariantCulture));
        public static float Get(string key, float defaultValue) => Get(key, defaultValue, s => float.Parse(s, CultureInfo.InvariantCulture));
        public static double Get(string key, double defaultValue) => Get(key, defaultValue, s => double.Parse(s, CultureInfo.InvariantCulture));

        public static void Set(string key, bool value) => Set(key, value.ToString());
        public static void Set(string key, string value) => Save(key, value);
        public static void Set(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, long value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, double value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Clear()
        {
            lock (Gate)
            {
                Load().Clear();
                Write();
            }
        }

        private static T Get<T>(string key, T defaultValue, System.Func<string, T> parse)
        {
            lock (Gate)
                return Load().TryGetValue(key, out var text) && text != null ? parse(text) : defaultValue;
        }

        /// <summary>Like the device, setting null removes the key.</summary>
        private static void Save(string key, string value)
        {
            lock (Gate)
            {
                if (value == null)
                    Load().Remove(key);
                else
                    Load()[key] = value;
                Write();
            }
        }

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        /// <summary>Reads the file again whenever AppDataDirectory has changed.</summary>
        private static Dictionary<string, string> Load()
        {
            var path = FilePath;
            if (values == null || loadedFrom != path)
            {
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
                loadedFrom = path;
            }
            return values;
        }

        private static void Write() => File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
    }
}
