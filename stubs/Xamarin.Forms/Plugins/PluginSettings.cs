// Stand-in for Xam.Plugins.Settings (not served here): app settings kept in a JSON file, so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        void AddOrUpdateValue<T>(string key, T value);
        void Remove(string key);
    }
}

namespace Plugin.Settings
{
    /// <summary>
    /// Values are kept as invariant-culture strings in one JSON file, and the whole file is
    /// rewritten on each change, whereas the plug-in stores them in the platform's own preferences.
    /// </summary>
    public class JsonFileSettings : ISettings
    {
        readonly string path;
        readonly Dictionary<string, string> values;

        public JsonFileSettings(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            lock (values)
                return values.TryGetValue(key, out var text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        }

        public void AddOrUpdateValue<T>(string key, T value)
        {
            lock (values)
            {
                values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                Save();
            }
        }

        public void Remove(string key)
        {
            lock (values)
            {
                values.Remove(key);
                Save();
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }

    public static class CrossSettings
    {
        /// <summary>The device's settings file; tests point it elsewhere.</summary>
        public static ISettings Current { get; set; } = new JsonFileSettings(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DalriRia", "settings.json"));
    }
}
