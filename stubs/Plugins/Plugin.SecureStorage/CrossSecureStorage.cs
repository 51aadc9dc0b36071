// Stand-in for Plugin.SecureStorage (CrossSecureStorage.Current): values kept in <phone data>/securestorage.json so they last across app starts.
using System;
using Plugin.SecureStorage.Abstractions;
using Plugins.Headless;

namespace Plugin.SecureStorage.Abstractions
{
    public interface ISecureStorage
    {
        string GetValue(string key, string defaultValue = null);
        bool SetValue(string key, string value);
        bool DeleteKey(string key);
        bool HasKey(string key);
    }
}

namespace Plugin.SecureStorage
{
    public static class CrossSecureStorage
    {
        static readonly Lazy<ISecureStorage> _current = new Lazy<ISecureStorage>(() => new FileSecureStorage());
        public static ISecureStorage Current => _current.Value;
        public static bool IsSupported => true;

        sealed class FileSecureStorage : ISecureStorage
        {
            PhoneStore Store => PhoneStore.Open("securestorage.json");
            static void Check(string key) { if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException(nameof(key)); }

            public string GetValue(string key, string defaultValue = null) { Check(key); return Store.Get(key) ?? defaultValue; }
            public bool SetValue(string key, string value)
            {
                Check(key);
                if (value == null) throw new ArgumentNullException(nameof(value));
                Store.Set(key, value); return true;
            }
            public bool DeleteKey(string key) { Check(key); return Store.Remove(key); }
            public bool HasKey(string key) { Check(key); return Store.Contains(key); }
        }
    }
}
