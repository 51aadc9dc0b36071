// Stand-in for the persistence behind Plugin.SecureStorage and Plugin.Settings: small key/value stores kept as JSON files in the phone's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Xamarin.Forms.Headless;

namespace Plugins.Headless
{
    /// <summary>A string dictionary persisted as one JSON file under PhoneSettings.DataFolder (written on every change).</summary>
    public sealed class PhoneStore
    {
        static readonly Dictionary<string, PhoneStore> _stores = new Dictionary<string, PhoneStore>();
        readonly string _file;
        Dictionary<string, string> _values;

        PhoneStore(string file) { _file = file; }

        public static PhoneStore Open(string name)
        {
            var file = Path.Combine(PhoneSettings.DataFolder, name);
            lock (_stores)
            {
                if (!_stores.TryGetValue(file, out var s)) _stores[file] = s = new PhoneStore(file);
                return s;
            }
        }

        Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(_file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_file)) ?? new Dictionary<string, string>() : new Dictionary<string, string>();
                return _values;
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            var tmp = _file + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(_values, Formatting.Indented));
            if (File.Exists(_file)) File.Delete(_file);
            File.Move(tmp, _file);
        }

        public string Get(string key) { lock (this) return Values.TryGetValue(key, out var v) ? v : null; }
        public bool Contains(string key) { lock (this) return Values.ContainsKey(key); }
        public void Set(string key, string value) { lock (this) { Values[key] = value; Save(); } }
        public bool Remove(string key) { lock (this) { var r = Values.Remove(key); if (r) Save(); return r; } }
        public void Clear() { lock (this) { Values.Clear(); Save(); } }
    }
}
