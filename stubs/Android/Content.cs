// Stand-in for Android.Content (+PM, +Res): contexts, intents, broadcasts, content resolver, package manager (from the app's AndroidManifest.xml), resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Headless;

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        public const string TelephonyService = "phone";
        public const string TelephonySubscriptionService = "telephony_subscription_service";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string VibratorService = "vibrator";

        static readonly Resources _resources = new Resources();
        static readonly ClipboardManager _clipboard = new ClipboardManager();

        protected Context() { }
        protected Context(IntPtr h, JniHandleOwnership t) : base(h, t) { }

        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => ActivityThread.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Resources Resources => _resources;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Java.IO.File FilesDir => Dir("/files");
        public virtual Java.IO.File CacheDir => Dir("/cache");
        public virtual Java.IO.File ExternalCacheDir => Dir("/sdcard/Android/data/" + PackageName + "/cache");
        public virtual Java.IO.File GetExternalFilesDir(string type) => Dir("/sdcard/Android/data/" + PackageName + "/files" + (type == null ? "" : "/" + type));
        public virtual Java.IO.File GetDatabasePath(string name) => new Java.IO.File(Dir("/databases"), name);
        static Java.IO.File Dir(string path) { var f = new Java.IO.File(path); f.Mkdirs(); return f; }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case TelephonyService: return new Android.Telephony.TelephonyManager();
                case TelephonySubscriptionService: return Android.Telephony.SubscriptionManager.From(this);
                case ClipboardService: return _clipboard;
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                default: return null;
            }
        }

        public virtual void StartActivity(Intent intent) => ActivityThread.StartActivity(intent, null, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { ActivityThread.RegisterReceiver(receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => ActivityThread.UnregisterReceiver(receiver);
        public virtual void SendBroadcast(Intent intent) => ActivityThread.SendBroadcast(intent, (int)Result.Ok);
        public virtual Permission CheckSelfPermission(string permission) => ActivityThread.CheckPermission(permission);
        public virtual TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);
        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) => new ConfigurationContext(this);
        public string GetString(int resId) => Resources.GetString(resId);

        sealed class ConfigurationContext : ContextWrapper
        {
            public ConfigurationContext(Context b) : base(b) { }
            public override Resources Resources => _resources;
        }
    }

    [Register("android/content/ContextWrapper", DoNotGenerateAcw = true)]
    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base) { BaseContext = @base; }
        protected ContextWrapper() { }
        protected ContextWrapper(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public Context BaseContext { get; }
    }

    [Register("android/content/ComponentName", DoNotGenerateAcw = true)]
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, string cls) : this(pkg.PackageName, cls) { }
        public ComponentName(Context pkg, Type cls) : this(pkg.PackageName, ActivityThread.ComponentNameOf(cls)) { }
        public string PackageName { get; }
        public string ClassName { get; }
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, ClearTask = 0x8000, ReorderToFront = 0x20000, BroughtToFront = 0x400000,
        ResetTaskIfNeeded = 0x200000, ClearTop = 0x4000000, NewTask = 0x10000000, SingleTop = 0x20000000, NoHistory = 0x40000000, NoAnimation = 0x10000
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        readonly List<string> _categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; Component = new ComponentName(packageContext ?? Application.Context, type); }
        public Intent(Intent o) { Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; ComponentType = o.ComponentType; Extras = o.Extras == null ? null : new Bundle(o.Extras); _categories.AddRange(o._categories); }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        internal Type ComponentType { get; set; }
        public Bundle Extras { get; private set; }
        public ICollection<string> Categories => _categories.Count == 0 ? null : _categories;

        Bundle X => Extras ?? (Extras = new Bundle());
        public Intent PutExtra(string name, string value) { X.PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { X.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, int value) { X.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { X.PutLong(name, value); return this; }
        public Intent PutExtra(string name, double value) { X.Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { X.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { X.Put(name, value); return this; }
        public IParcelable GetParcelableExtra(string name) => Extras?.Raw(name) as IParcelable;
        public Intent PutExtras(Bundle extras) { X.PutAll(extras); return this; }
        public bool HasExtra(string name) => Extras?.ContainsKey(name) == true;
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;
        public int GetIntExtra(string name, int defaultValue) => Extras?.GetInt(name, defaultValue) ?? defaultValue;
        public long GetLongExtra(string name, long defaultValue) => Extras?.GetLong(name, defaultValue) ?? defaultValue;
        public double GetDoubleExtra(string name, double defaultValue) => Extras?.Raw(name) is double d ? d : defaultValue;
        public Bundle GetBundleExtra(string name) => Extras?.GetBundle(name);

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { _categories.Add(category); return this; }
        public Intent SetClass(Context packageContext, Type cls) { ComponentType = cls; Component = new ComponentName(packageContext, cls); return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public string Package { get; private set; }
        public static Intent CreateChooser(Intent target, string title) => new Intent("android.intent.action.CHOOSER").PutExtra("android.intent.extra.TITLE", title).Also(i => i.Inner = target);
        /// <summary>The chooser's target intent (EXTRA_INTENT).</summary>
        public Intent Inner { get; private set; }
        Intent Also(Action<Intent> a) { a(this); return this; }

        public override string ToString() => "Intent { " + string.Join(" ", new[] { Action == null ? null : "act=" + Action, Data == null ? null : "dat=" + Data, Type == null ? null : "typ=" + Type, Component == null ? null : "cmp=" + Component.FlattenToString(), Extras == null ? null : "(has extras)" }.Where(s => s != null)) + " }";
    }

    [Register("android/content/IntentFilter", DoNotGenerateAcw = true)]
    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> _actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { _actions.Add(action); }
        public void AddAction(string action) => _actions.Add(action);
        public bool HasAction(string action) => _actions.Contains(action);
        public int CountActions() => _actions.Count;
        public int Priority { get; set; }
    }

    [Register("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public abstract void OnReceive(Context context, Intent intent);
        public Result ResultCode { get; set; }
        public string ResultData { get; set; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface IDialogInterface : IJavaObject { void Dismiss(); void Cancel(); }

    [Register("android/content/ClipData", DoNotGenerateAcw = true)]
    public sealed class ClipData : Java.Lang.Object
    {
        ClipData(string label, string text) { Label = label; Text = text; }
        public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
        public string Label { get; }
        internal string Text { get; }
        public int ItemCount => 1;
        public override string ToString() => "ClipData { text/plain \"" + Label + "\" {T:" + Text + "} }";
    }

    /// <summary>The phone's clipboard (shared by all apps); ClipboardManager.Current lets the phone read it.</summary>
    [Register("android/content/ClipboardManager", DoNotGenerateAcw = true)]
    public class ClipboardManager : Java.Lang.Object
    {
        internal ClipboardManager() { }
        public ClipData PrimaryClip { get; set; }
        public bool HasPrimaryClip => PrimaryClip != null;
        public string Text { get => PrimaryClip?.Text; set => PrimaryClip = ClipData.NewPlainText("text", value); }
        public static string Current => ((ClipboardManager)Application.Context.GetSystemService(Context.ClipboardService)).Text;
    }

    [Register("android/content/ContentResolver", DoNotGenerateAcw = true)]
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        ContentResolver() { }

        /// <summary>content://sms/inbox and content://sms/sent (SMS network); null for any other provider, as for one not installed.</summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
            => uri.Scheme == "content" && uri.Authority == "sms" ? Android.Telephony.SmsStore.Query(uri, projection) : null;

        public string GetType(Android.Net.Uri uri)
        {
            var ext = Path.GetExtension(uri.Path ?? "").ToLowerInvariant();
            switch (ext)
            {
                case ".pdf": return "application/pdf";
                case ".png": return "image/png";
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".txt": return "text/plain";
                default: return null;
            }
        }

        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(LocalPath(uri));
        public Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(LocalPath(uri));
        internal static string LocalPath(Android.Net.Uri uri) => uri.Scheme == "file" ? uri.Path : AndroidX.Core.Content.FileProvider.PathOf(uri) ?? throw new Java.IO.FileNotFoundException(uri.ToString());
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags] public enum PackageInfoFlags { Activities = 1, Receivers = 2, Services = 4, Providers = 8, Instrumentation = 16, Intents = 32, Signatures = 64, MetaData = 128, GidS = 256, Permissions = 4096 }
    public enum ComponentEnabledState { Default = 0, Enabled = 1, Disabled = 2, DisabledUser = 3 }
    [Flags] public enum ComponentEnableOption { DontKillApp = 1 }

    [Flags]
    public enum ConfigChanges
    {
        Mcc = 0x1, Mnc = 0x2, Locale = 0x4, Touchscreen = 0x8, Keyboard = 0x10, KeyboardHidden = 0x20, Navigation = 0x40, Orientation = 0x80,
        ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800, Density = 0x1000, LayoutDirection = 0x2000, FontScale = 0x40000000
    }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, FullSensor = 10, Locked = 14 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Register("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
        public long LongVersionCode => VersionCode;
        public long FirstInstallTime { get; internal set; }
        public long LastUpdateTime { get; internal set; }
        public string[] RequestedPermissions { get; internal set; }
    }

    /// <summary>Knows this app (from its AndroidManifest.xml) and the packages listed in &lt;data&gt;/system/packages.list (a plain phone: none).</summary>
    [Register("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        PackageManager() { }

        [Register("android/content/pm/PackageManager$NameNotFoundException", DoNotGenerateAcw = true)]
        public class NameNotFoundException : Android.Util.AndroidException { public NameNotFoundException() { } public NameNotFoundException(string name) : base(name) { } }

        static string Installed => Path.Combine(PhoneSettings.DataFolder, "system", "packages.list");

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var installTime = new DateTimeOffset(Directory.GetCreationTimeUtc(PhoneSettings.DataFolder)).ToUnixTimeMilliseconds();
            if (packageName == ActivityThread.PackageName)
                return new PackageInfo { PackageName = packageName, VersionName = ActivityThread.VersionName, VersionCode = ActivityThread.VersionCode, FirstInstallTime = installTime, LastUpdateTime = installTime, RequestedPermissions = ActivityThread.ManifestPermissions.ToArray() };
            if (File.Exists(Installed) && File.ReadAllLines(Installed).Any(l => l.Trim() == packageName))
                return new PackageInfo { PackageName = packageName, VersionName = "1.0", VersionCode = 1, FirstInstallTime = installTime, LastUpdateTime = installTime };
            throw new NameNotFoundException(packageName);
        }

        public void SetComponentEnabledSetting(ComponentName componentName, ComponentEnabledState newState, ComponentEnableOption flags) => ActivityThread.SetEnabled(componentName.ClassName, newState);
        public ComponentEnabledState GetComponentEnabledSetting(ComponentName componentName) => ActivityThread.GetEnabled(componentName.ClassName);
        public Permission CheckPermission(string permName, string pkgName) => ActivityThread.CheckPermission(permName);
        public Intent GetLaunchIntentForPackage(string packageName) => packageName == ActivityThread.PackageName && ActivityThread.MainLauncherType != null ? new Intent(Application.Context, ActivityThread.MainLauncherType) : null;
    }
}

namespace Android.Content.Res
{
    [Register("android/content/res/Configuration", DoNotGenerateAcw = true)]
    public class Configuration : Java.Lang.Object
    {
        public float FontScale { get; set; } = 1f;
        public int DensityDpi { get; set; } = 420;
        public void SetToDefaults() { FontScale = 1f; DensityDpi = 420; }
    }

    [Register("android/content/res/Resources", DoNotGenerateAcw = true)]
    public class Resources : Java.Lang.Object
    {
        internal Resources() { }
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        public static Resources System { get; } = new Resources();
        /// <summary>Name of a resource id from the app's generated Resource class (e.g. "drawable/applogo"); null if unknown.</summary>
        public string GetResourceEntryName(int resid) => ActivityThread.ResourceName(resid)?.Split('/').Last();
        public string GetString(int id) => ActivityThread.ResourceName(id) ?? id.ToString();
    }

    [Register("android/content/res/TypedArray", DoNotGenerateAcw = true)]
    public class TypedArray : Java.Lang.Object
    {
        readonly int[] _attrs;
        internal TypedArray(int[] attrs) { _attrs = attrs; }
        public int Length() => _attrs.Length;
        public int GetColor(int index, int defValue) => defValue;
        public void Recycle() { }
    }

    [Register("android/content/res/ColorStateList", DoNotGenerateAcw = true)]
    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { States = states; Colors = colors; }
        protected ColorStateList(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public int[][] States { get; }
        public int[] Colors { get; }
        public int DefaultColor => Colors?.LastOrDefault() ?? 0;
        public static ColorStateList ValueOf(int color) => new ColorStateList(new[] { new int[0] }, new[] { color });
    }

    /// <summary>The app's assets: files under "Assets/" beside the app assembly (or embedded resources ending with the asset name).</summary>
    [Register("android/content/res/AssetManager", DoNotGenerateAcw = true)]
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        AssetManager() { }
        public Stream Open(string fileName)
        {
            var path = ActivityThread.AppFolders.Select(d => Path.Combine(d, "Assets", fileName)).FirstOrDefault(File.Exists);
            if (path != null) return File.OpenRead(path);
            var asm = ActivityThread.AppAssembly;
            var res = asm?.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(fileName, StringComparison.OrdinalIgnoreCase));
            if (res != null) return asm.GetManifestResourceStream(res);
            throw new Java.IO.FileNotFoundException(fileName);
        }
        public string[] List(string path) { var d = Path.Combine(AppContext.BaseDirectory, "Assets", path); return Directory.Exists(d) ? Directory.GetFiles(d).Select(Path.GetFileName).ToArray() : new string[0]; }
    }
}
