// Stand-in for Plugin.Settings (CrossSettings.Current): values kept in <phone data>/settings[-<file>].json so they last across app starts.
using System;
using System.Globalization;
using Plugin.Settings.Abstractions;
using Plugins.Headless;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        long GetValueOrDefault(string key, long defaultValue, string fileName = null);
        double GetValueOrDefault(string key, double defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
        bool AddOrUpdateValue(string key, long value, string fileName = null);
        bool AddOrUpdateValue(string key, double value, string fileName = null);
        void Remove(string key, string fileName = null);
        void Clear(string fileName = null);
        bool Contains(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> _current = new Lazy<ISettings>(() => new FileSettings());
        public static ISettings Current => _current.Value;
        public static bool IsSupported => true;

        sealed class FileSettings : ISettings
        {
            static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
            static PhoneStore Store(string fileName) => PhoneStore.Open(string.IsNullOrEmpty(fileName) ? "settings.json" : "settings-" + fileName + ".json");

            static T Get<T>(string key, T def, string file, Func<string, T> parse)
            {
                var s = Store(file).Get(key);
                if (s == null) return def;
                try { return parse(s); } catch (FormatException) { return def; }
            }
            static bool Set(string key, string value, string file)
            {
                var st = Store(file);
                if (st.Get(key) == value && st.Contains(key)) return false;
                st.Set(key, value); return true;
            }

            public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Store(fileName).Contains(key) ? Store(fileName).Get(key) : defaultValue;
            public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Get(key, defaultValue, fileName, bool.Parse);
            public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => int.Parse(s, Inv));
            public long GetValueOrDefault(string key, long defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => long.Parse(s, Inv));
            public double GetValueOrDefault(string key, double defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => double.Parse(s, Inv));
            public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value, fileName);
            public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value.ToString(), fileName);
            public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value.ToString(Inv), fileName);
            public bool AddOrUpdateValue(string key, long value, string fileName = null) => Set(key, value.ToString(Inv), fileName);
            public bool AddOrUpdateValue(string key, double value, string fileName = null) => Set(key, value.ToString("R", Inv), fileName);
            public void Remove(string key, string fileName = null) => Store(fileName).Remove(key);
            public void Clear(string fileName = null) => Store(fileName).Clear();
            public bool Contains(string key, string fileName = null) => Store(fileName).Contains(key);
        }
    }
}
