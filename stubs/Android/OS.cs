// Stand-in for Android.OS, Android.Provider, Android.Net, Android.Database, Android.Util and Android.Icu.Text: a plain unrooted physical phone built from the phone's settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Xamarin.Forms.Headless;

namespace Android.OS
{
    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other._values) _values[kv.Key] = kv.Value; }
        public bool ContainsKey(string key) => _values.ContainsKey(key);
        public ICollection<string> KeySet() => _values.Keys.ToList();
        public bool IsEmpty => _values.Count == 0;
        public int Size() => _values.Count;
        public Java.Lang.Object Get(string key) => _values.TryGetValue(key, out var v) ? v as Java.Lang.Object ?? (v == null ? null : new Java.Lang.String(v.ToString())) : null;
        internal object Raw(string key) => _values.TryGetValue(key, out var v) ? v : null;
        internal void Put(string key, object value) => _values[key] = value;
        public void Remove(string key) => _values.Remove(key);
        public void PutAll(Bundle other) { foreach (var kv in other._values) _values[kv.Key] = kv.Value; }
        public void PutString(string key, string value) => _values[key] = value;
        public void PutInt(string key, int value) => _values[key] = value;
        public void PutLong(string key, long value) => _values[key] = value;
        public void PutBoolean(string key, bool value) => _values[key] = value;
        public void PutBundle(string key, Bundle value) => _values[key] = value;
        public string GetString(string key) => Raw(key)?.ToString();
        public string GetString(string key, string defaultValue) => Raw(key)?.ToString() ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Raw(key) is int i ? i : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => Raw(key) is long l ? l : Raw(key) is int i ? i : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Raw(key) is bool b ? b : defaultValue;
        public Bundle GetBundle(string key) => Raw(key) as Bundle;
        public override string ToString() => "Bundle[{" + string.Join(", ", _values.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }

    public interface IParcelable : IJavaObject { }
    public interface IBinder : IJavaObject { }
    [Register("android/os/Binder", DoNotGenerateAcw = true)]
    public class Binder : Java.Lang.Object, IBinder { }

    /// <summary>The phone has one looper: the UI thread of the Forms stand-in.</summary>
    [Register("android/os/Looper", DoNotGenerateAcw = true)]
    public sealed class Looper : Java.Lang.Object
    {
        Looper() { }
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => UiThread.IsUiThread ? MainLooper : null;
    }

    [Register("android/os/Handler", DoNotGenerateAcw = true)]
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        public bool Post(Action action) { UiThread.Current.Post(_ => action(), null); return true; }
        public bool PostDelayed(Action action, long delayMillis) { System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(_ => Post(action)); return true; }
    }

    [Register("android/os/ResultReceiver", DoNotGenerateAcw = true)]
    public class ResultReceiver : Java.Lang.Object
    {
        readonly Handler _handler;
        public ResultReceiver(Handler handler) { _handler = handler; }

        [Register("send", "(ILandroid/os/Bundle;)V", "")]
        public void Send(int resultCode, Bundle resultData)
        {
            if (_handler != null) _handler.Post(() => OnReceiveResult(resultCode, resultData));
            else OnReceiveResult(resultCode, resultData);
        }

        [Register("onReceiveResult", "(ILandroid/os/Bundle;)V", "")]
        protected virtual void OnReceiveResult(int resultCode, Bundle resultData) { }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34, VanillaIceCream = 35
    }

    /// <summary>A plain, unrooted, physical Samsung phone; the Android version comes from PhoneSettings.AndroidVersion.</summary>
    [Register("android/os/Build", DoNotGenerateAcw = true)]
    public class Build : Java.Lang.Object
    {
        public static string Manufacturer => "samsung";
        public static string Brand => "samsung";
        public static string Model => "SM-M315F";
        public static string Device => "m31";
        public static string Product => "m31nsxx";
        public static string Board => "exynos9611";
        public static string Hardware => "exynos9611";
        public static string Host => "21DJB712";
        public static string Id => VERSION.BuildId;
        public static string Type => "user";
        public static string Tags => "release-keys";
        public static string Bootloader => "M315FXXU2BUC1";
        public static string RadioVersion => "M315FXXU2BUC1,M315FXXU2BUC1";
        public static string Serial => "unknown";
        public static string Fingerprint => $"samsung/m31nsxx/m31:{VERSION.Release}/{VERSION.BuildId}/M315FXXU2BUC1:user/release-keys";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)PhoneSettings.AndroidVersion;
            public static string Sdk => PhoneSettings.AndroidVersion.ToString();
            public static string Release
            {
                get
                {
                    var v = PhoneSettings.AndroidVersion;
                    var names = new Dictionary<int, string> { [21] = "5.0", [22] = "5.1", [23] = "6.0", [24] = "7.0", [25] = "7.1.1", [26] = "8.0.0", [27] = "8.1.0", [28] = "9", [32] = "12" };
                    return names.TryGetValue(v, out var n) ? n : v >= 29 ? (v - 19).ToString() : "5.0";
                }
            }
            internal static string BuildId => PhoneSettings.AndroidVersion >= 29 ? "QP1A.190711.020" : "PPR1.180610.011";
            public static string Codename => "REL";
            public static string Incremental => "M315FXXU2BUC1";
        }
    }

    [Register("android/os/Process", DoNotGenerateAcw = true)]
    public class Process : Java.Lang.Object
    {
        public static int MyPid() => System.Diagnostics.Process.GetCurrentProcess().Id;
        public static int MyUid() => 10234;
        public static void KillProcess(int pid) { if (pid == MyPid()) ActivityThread.KillProcess(); }
    }

    /// <summary>The phone's storage: external storage is &lt;data&gt;/sdcard, always mounted.</summary>
    [Register("android/os/Environment", DoNotGenerateAcw = true)]
    public class Environment : Java.Lang.Object
    {
        public const string MediaMounted = "mounted";
        public const string DirectoryDownloads = "Download";
        public const string DirectoryDocuments = "Documents";
        public const string DirectoryPictures = "Pictures";
        public const string DirectoryDcim = "DCIM";
        public static string ExternalStorageState => MediaMounted;
        public static Java.IO.File ExternalStorageDirectory { get { var f = new Java.IO.File("/sdcard"); f.Mkdirs(); return f; } }
        public static Java.IO.File DataDirectory => new Java.IO.File("/data");
        public static Java.IO.File RootDirectory => new Java.IO.File("/system");
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) { var f = new Java.IO.File("/sdcard/" + type); f.Mkdirs(); return f; }
    }
}

namespace Android.Provider
{
    [Register("android/provider/Settings", DoNotGenerateAcw = true)]
    public sealed class Settings : Java.Lang.Object
    {
        Settings() { }

        [Register("android/provider/Settings$SettingNotFoundException", DoNotGenerateAcw = true)]
        public class SettingNotFoundException : Android.Util.AndroidException { public SettingNotFoundException(string m) : base(m) { } }

        public sealed class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>ANDROID_ID: 16 hex digits, random at the phone's first boot and kept in its data folder (android_id).</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId) return null;
                var file = System.IO.Path.Combine(PhoneSettings.DataFolder, "android_id");
                lock (typeof(Secure))
                {
                    if (!System.IO.File.Exists(file)) System.IO.File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                    return System.IO.File.ReadAllText(file).Trim();
                }
            }
        }

        public sealed class Global
        {
            public const string AirplaneModeOn = "airplane_mode_on";
            public const string AdbEnabled = "adb_enabled";
            public const string DevelopmentSettingsEnabled = "development_settings_enabled";
            public static int GetInt(ContentResolver resolver, string name)
            {
                switch (name)
                {
                    case AirplaneModeOn: return System.Environment.GetEnvironmentVariable("PRINERO_AIRPLANE") == "1" ? 1 : 0;
                    case AdbEnabled: case DevelopmentSettingsEnabled: return 0;
                    default: throw new SettingNotFoundException(name);
                }
            }
            public static int GetInt(ContentResolver resolver, string name, int def) { try { return GetInt(resolver, name); } catch (SettingNotFoundException) { return def; } }
        }
    }
}

namespace Android.Net
{
    [Register("android/net/Uri", DoNotGenerateAcw = true)]
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        sealed class StringUri : Uri { public StringUri(string s) : base(s) { } }
        readonly string _s;
        Uri(string s) { _s = s; }
        public static Uri Parse(string uriString) => new StringUri(uriString);
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);
        public static string Decode(string s) => s == null ? null : System.Uri.UnescapeDataString(s);
        public static string Encode(string s) => s == null ? null : System.Uri.EscapeDataString(s);
        public string Scheme { get { int i = _s.IndexOf(':'); return i > 0 ? _s.Substring(0, i) : null; } }
        string Rest => Scheme == null ? _s : _s.Substring(Scheme.Length + 1);
        public string Authority { get { var r = Rest; if (!r.StartsWith("//")) return null; r = r.Substring(2); int e = r.IndexOfAny(new[] { '/', '?', '#' }); return e < 0 ? r : r.Substring(0, e); } }
        public string Host => Authority;
        public string Path { get { var r = Rest; if (r.StartsWith("//")) { r = r.Substring(2); int s = r.IndexOf('/'); r = s < 0 ? "" : r.Substring(s); } int q = r.IndexOfAny(new[] { '?', '#' }); return Decode(q < 0 ? r : r.Substring(0, q)); } }
        public string Query { get { int q = _s.IndexOf('?'); if (q < 0) return null; var r = _s.Substring(q + 1); int h = r.IndexOf('#'); return Decode(h < 0 ? r : r.Substring(0, h)); } }
        public string LastPathSegment => Path?.TrimEnd('/').Split('/').LastOrDefault();
        public IList<string> PathSegments => (Path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        public string GetQueryParameter(string key)
        {
            int q = _s.IndexOf('?'); if (q < 0) return null;
            foreach (var part in _s.Substring(q + 1).Split('#')[0].Split('&'))
            {
                var kv = part.Split(new[] { '=' }, 2);
                if (kv[0] == key) return kv.Length > 1 ? Decode(kv[1].Replace('+', ' ')) : "";
            }
            return null;
        }
        public override string ToString() => _s;
    }
}

namespace Android.Net.Wifi
{
    /// <summary>Placeholder: the app names the type in an alias without using a member.</summary>
    [Register("android/net/wifi/WifiManager", DoNotGenerateAcw = true)]
    public sealed class WifiManager : Java.Lang.Object { WifiManager() { } }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int Count { get; }
        int Position { get; }
        int ColumnCount { get; }
        bool IsAfterLast { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetColumnName(int columnIndex);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        void Close();
    }

    [Register("android/database/MatrixCursor", DoNotGenerateAcw = true)]
    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] _columns; readonly List<object[]> _rows = new List<object[]>(); int _pos = -1;
        public MatrixCursor(string[] columnNames) { _columns = columnNames; }
        public void AddRow(object[] columnValues) => _rows.Add(columnValues);
        public int Count => _rows.Count;
        public int Position => _pos;
        public int ColumnCount => _columns.Length;
        public bool IsAfterLast => _pos >= _rows.Count;
        public bool MoveToPosition(int position) { _pos = Math.Max(-1, Math.Min(position, _rows.Count)); return _pos >= 0 && _pos < _rows.Count; }
        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(_pos + 1);
        public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);
        public int GetColumnIndexOrThrow(string columnName) { var i = GetColumnIndex(columnName); if (i < 0) throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist"); return i; }
        public string GetColumnName(int columnIndex) => _columns[columnIndex];
        object Cell(int c) { if (_pos < 0 || _pos >= _rows.Count) throw new Java.Lang.IllegalStateException("CursorIndexOutOfBoundsException: Index " + _pos + " requested, with a size of " + _rows.Count); return _rows[_pos][c]; }
        public string GetString(int columnIndex) => Cell(columnIndex)?.ToString();
        public int GetInt(int columnIndex) => Convert.ToInt32(Cell(columnIndex) ?? 0);
        public long GetLong(int columnIndex) => Convert.ToInt64(Cell(columnIndex) ?? 0);
        public void Close() { }
    }
}

namespace Android.Util
{
    [Register("android/util/AndroidException", DoNotGenerateAcw = true)]
    public class AndroidException : Java.Lang.Exception { public AndroidException() { } public AndroidException(string m) : base(m) { } }

    [Flags]
    public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8, NoClose = 16 }

    [Register("android/util/Base64", DoNotGenerateAcw = true)]
    public class Base64 : Java.Lang.Object
    {
        public static byte[] Decode(string str, Base64Flags flags)
        {
            var s = new string((str ?? "").Where(c => !char.IsWhiteSpace(c)).ToArray()).Replace('-', '+').Replace('_', '/').TrimEnd('=');
            if (s.Length % 4 == 1) throw new Java.Lang.IllegalArgumentException("bad base-64");
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }
        public static byte[] Decode(byte[] input, Base64Flags flags) => Decode(Encoding.ASCII.GetString(input), flags);
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            var s = Convert.ToBase64String(input);
            if (flags.HasFlag(Base64Flags.UrlSafe)) s = s.Replace('+', '-').Replace('/', '_');
            if (flags.HasFlag(Base64Flags.NoPadding)) s = s.TrimEnd('=');
            if (!flags.HasFlag(Base64Flags.NoWrap))
            {
                var nl = flags.HasFlag(Base64Flags.Crlf) ? "\r\n" : "\n";
                s = string.Concat(Enumerable.Range(0, (s.Length + 75) / 76).Select(i => s.Substring(i * 76, Math.Min(76, s.Length - i * 76)) + nl));
            }
            return s;
        }
        public static byte[] Encode(byte[] input, Base64Flags flags) => Encoding.ASCII.GetBytes(EncodeToString(input, flags));
    }

    /// <summary>logcat: lines appended to &lt;data&gt;/logcat.txt.</summary>
    [Register("android/util/Log", DoNotGenerateAcw = true)]
    public class Log : Java.Lang.Object
    {
        static readonly object _lock = new object();
        static int Write(string level, string tag, string msg)
        {
            lock (_lock) try { System.IO.File.AppendAllText(Path.Combine(PhoneSettings.DataFolder, "logcat.txt"), $"{DateTime.Now:MM-dd HH:mm:ss.fff} {level} {tag}: {msg}\n"); } catch (IOException) { }
            return 1;
        }
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
    }

    public interface IAttributeSet : IJavaObject { }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    [Register("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public int DensityDpi { get; set; } = 420;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Xdpi { get; set; } = 409.4f;
        public float Ydpi { get; set; } = 409.4f;
    }

    [Register("android/util/TypedValue", DoNotGenerateAcw = true)]
    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
    }
}

namespace Android.Icu.Text
{
    [Register("android/icu/text/DecimalFormat", DoNotGenerateAcw = true)]
    public class DecimalFormat : Java.Lang.Object
    {
        readonly string _pattern;
        public DecimalFormat(string pattern) { _pattern = pattern; }
        public string Format(long number) => number.ToString(_pattern, CultureInfo.InvariantCulture);
        public string Format(double number) => number.ToString(_pattern, CultureInfo.InvariantCulture);
    }
}
