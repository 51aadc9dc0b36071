// Stand-in for Android.App: activities and their lifecycle, run by ActivityThread (the phone's activity manager), application, dialogs, pending intents, manifest attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms.Headless;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [Flags]
    public enum PendingIntentFlags { Mutable = 0x2000000, Immutable = 0x4000000, UpdateCurrent = 0x8000000, CancelCurrent = 0x10000000, NoCreate = 0x20000000, OneShot = 0x40000000 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public string TaskAffinity { get; set; }
        public bool ExcludeFromRecents { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string[] DataSchemes { get; set; }
        public string DataHost { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataMimeType { get; set; }
        public string Label { get; set; }
        public int Priority { get; set; }
        public bool AutoVerify { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
        public bool UsesCleartextTraffic { get; set; }
        public bool LargeHeap { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute { public string Name { get; set; } public bool Exported { get; set; } public bool Enabled { get; set; } = true; public string Permission { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute { public string Name { get; set; } public bool Exported { get; set; } public bool Enabled { get; set; } = true; public string Permission { get; set; } public string Label { get; set; } }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
    public sealed class MetaDataAttribute : Attribute { public MetaDataAttribute(string name) { Name = name; } public string Name { get; } public string Value { get; set; } public string Resource { get; set; } }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class UsesPermissionAttribute : Attribute { public UsesPermissionAttribute(string name) { Name = name; } public string Name { get; } }

    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : ContextWrapper
    {
        static Application _context;
        public Application() { }
        protected Application(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        /// <summary>The application context (the app's Application object once launched).</summary>
        public static Context Context { get => _context ?? (_context = new Application()); internal set => _context = (Application)value; }
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
    }

    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : ContextWrapper
    {
        internal Activity Caller; internal int RequestCode = -1; internal Result ResultCodeValue = Result.Canceled; internal Intent ResultDataValue;
        internal bool Started, Resumed, Destroyed;

        public Activity() { }
        protected Activity(IntPtr h, JniHandleOwnership t) : base(h, t) { }

        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => Destroyed;
        public string Title { get; set; }
        public ComponentName ComponentName => new ComponentName(PackageName, ActivityThread.ComponentNameOf(GetType()));
        public ComponentName CallingActivity => Caller?.ComponentName;
        public Android.App.Application Application => (Application)Android.App.Application.Context;
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        /// <summary>The focused view: nothing has focus on the headless phone.</summary>
        public View CurrentFocus => null;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        internal void Create(Bundle b) => OnCreate(b);
        internal void Start(bool restart) { if (restart) OnRestart(); OnStart(); Started = true; }
        internal void Resume() { OnResume(); OnPostResume(); Resumed = true; }
        internal void Pause() { if (!Resumed) return; Resumed = false; OnPause(); }
        internal void Stop() { if (!Started) return; Started = false; OnStop(); }
        internal void Destroy() { if (Destroyed) return; Destroyed = true; OnDestroy(); }
        internal void NewIntent(Intent i) { Intent = i; OnNewIntent(i); }
        internal void ActivityResult(int req, Result code, Intent data) => OnActivityResult(req, code, data);
        internal void PermissionsResult(int req, string[] p, Permission[] g) => OnRequestPermissionsResult(req, p, g);

        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(intent, this, -1);
        public override void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.StartActivity(intent, this, requestCode);
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public void SetResult([GeneratedEnum] Result resultCode) { ResultCodeValue = resultCode; ResultDataValue = null; }
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { ResultCodeValue = resultCode; ResultDataValue = data; }
        public virtual void Finish() => ActivityThread.Finish(this);
        public virtual void FinishAffinity() => ActivityThread.FinishAll();
        public virtual void FinishAndRemoveTask() => ActivityThread.FinishAll();
        public virtual bool MoveTaskToBack(bool nonRoot) { ActivityThread.MoveToBackground(); return true; }
        public void RunOnUiThread(Action action) { if (UiThread.IsUiThread) action(); else UiThread.Current.Post(_ => action(), null); }
        public void RequestPermissions(string[] permissions, int requestCode) =>
            ActivityThread.RequestPermissionsAsync(permissions).ContinueWith(t => UiThread.Current.Post(_ => PermissionsResult(requestCode, permissions, t.Result), null));
        public override string ToString() => GetType().Name;
    }

    /// <summary>The phone's activity manager: launches the app's MainLauncher activity, runs the back stack and every lifecycle call on the
    /// UI thread (Xamarin.Forms.Headless.UiThread), delivers broadcasts, asks the phone's user for runtime permissions, and reads the app's
    /// AndroidManifest.xml (embedded resource or file beside the app assembly) for package, version, permissions and intent filters.</summary>
    public static class ActivityThread
    {
        static readonly object _lock = new object();
        static readonly List<Activity> _stack = new List<Activity>();
        static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();
        static Task _permissionQueue = Task.CompletedTask;
        static XDocument _manifest;
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        /// <summary>The assembly of the app being run (set by Launch).</summary>
        public static Assembly AppAssembly { get; private set; }
        /// <summary>Activities, bottom of the back stack first.</summary>
        public static IReadOnlyList<Activity> Activities { get { lock (_lock) return _stack.ToList(); } }
        /// <summary>The activity on top (the one the user sees), null when none runs.</summary>
        public static Activity Current { get { lock (_lock) return _stack.LastOrDefault(); } }
        /// <summary>Intents no activity of the app handles (PDF viewer, SMS app, share sheet...), as another app on the phone would receive them.</summary>
        public static IList<Intent> ExternalIntents { get; } = new List<Intent>();
        /// <summary>Results of activities that no activity of the app started (the app that opened a link gets them), newest last.</summary>
        public static IList<(Result Code, Intent Data)> ExternalResults { get; } = new List<(Result, Intent)>();
        /// <summary>Raised when the app kills its own process (Process.KillProcess); when nobody handles it the phone program exits.</summary>
        public static event Action ProcessKilled;
        /// <summary>Raised when the last activity has finished.</summary>
        public static event Action AllFinished;

        /// <summary>Starts the app: its Application, then its [Activity(MainLauncher = true)] activity (ACTION_MAIN/LAUNCHER). Waits until that
        /// launch has run on the UI thread (further posted work such as a splash starting the next activity follows).</summary>
        public static Activity Launch(Assembly app)
        {
            AppAssembly = app;
            _manifest = null;
            var main = MainLauncherType ?? throw new InvalidOperationException("No [Activity(MainLauncher = true)] in " + app.GetName().Name);
            UiThread.Invoke(() =>
            {
                var appType = app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
                if (appType != null)
                {
                    var ctor = appType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
                    var a = (Application)(ctor != null ? ctor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance(appType));
                    Application.Context = a;
                    a.OnCreate();
                }
            });
            var intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetFlags(ActivityFlags.NewTask);
            intent.ComponentType = main; intent.Component = new ComponentName(Application.Context, main);
            return Run(() => DoStart(main, intent, null, -1));
        }

        /// <summary>Opens a URI (e.g. a upi://pay deep link) as ACTION_VIEW, as another app or a scanned link would.</summary>
        public static Activity OpenUri(string uri) => Run(() => StartOnUi(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)).SetFlags(ActivityFlags.NewTask), null, -1));

        /// <summary>What another app on the phone makes of an intent the app handed out: `opened "URI" (type)` for VIEW/DIAL/SENDTO,
        /// `shared "subject": text, file PATH` for SEND (also inside a chooser).</summary>
        public static string Describe(Intent i)
        {
            if (i.Action == "android.intent.action.CHOOSER" && i.Inner != null) i = i.Inner;
            var file = i.GetParcelableExtra(Intent.ExtraStream) is Android.Net.Uri u ? AndroidX.Core.Content.FileProvider.PathOf(u) ?? u.ToString() : null;
            if (i.Action == Intent.ActionSend)
                return $"shared \"{i.GetStringExtra(Intent.ExtraSubject)}\": {i.GetStringExtra(Intent.ExtraText)}" + (file != null ? ", file " + file : "");
            var data = i.Data == null ? null : i.Data.Scheme == "content" ? AndroidX.Core.Content.FileProvider.PathOf(i.Data) ?? i.DataString : i.DataString;
            return $"opened \"{data}\"" + (i.Type != null ? " (" + i.Type + ")" : "") + (i.Action == Intent.ActionView ? "" : " " + i.Action);
        }

        /// <summary>The hardware back key: OnBackPressed of the top activity.</summary>
        public static void Back() => UiThread.Invoke(() => Current?.OnBackPressed());
        /// <summary>Home key: the top activity is paused and stopped.</summary>
        public static void MoveToBackground() => Post(() => { var a = Current; a?.Pause(); a?.Stop(); });
        /// <summary>Back to the app from the launcher / recents: the top activity restarts and resumes.</summary>
        public static void BringToForeground() => Post(() => { var a = Current; if (a != null && !a.Resumed) { if (!a.Started) a.Start(true); a.Resume(); } });
        /// <summary>Finishes every activity (top first).</summary>
        public static void FinishAll() { foreach (var a in Activities.AsEnumerable().Reverse()) a.Finish(); }

        public static void KillProcess()
        {
            if (ProcessKilled != null) ProcessKilled();
            else System.Environment.Exit(0);
        }

        static void Post(Action a) => UiThread.Current.Post(_ => a(), null);

        static Activity Run(Func<Activity> op)
        {
            Activity result = null;
            UiThread.Invoke(() => result = op());
            return result;
        }

        internal static void StartActivity(Intent intent, Activity caller, int requestCode) => Post(() => StartOnUi(intent, caller, requestCode));

        static Activity StartOnUi(Intent intent, Activity caller, int requestCode)
        {
            var type = intent.ComponentType ?? Resolve(intent);
            if (type == null)
            {
                lock (ExternalIntents) ExternalIntents.Add(intent);
                Phone.RaiseChanged();
                if (requestCode >= 0 && caller != null) caller.ActivityResult(requestCode, Result.Canceled, null);
                return null;
            }
            return DoStart(type, intent, caller, requestCode);
        }

        static Activity DoStart(Type type, Intent intent, Activity caller, int requestCode)
        {
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            var prev = Current;
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask) && intent.Flags.HasFlag(ActivityFlags.NewTask))
            {
                foreach (var a in Activities.AsEnumerable().Reverse()) Remove(a, false);
                prev = null;
            }
            var existing = Activities.LastOrDefault(a => a.GetType() == type);
            if (existing != null && (intent.Flags.HasFlag(ActivityFlags.ClearTop) || (existing == prev && (intent.Flags.HasFlag(ActivityFlags.SingleTop) || attr?.LaunchMode == LaunchMode.SingleTop))))
            {
                foreach (var a in Activities.Reverse().TakeWhile(a => a != existing)) Remove(a, false);
                existing.NewIntent(intent);
                if (!existing.Started) existing.Start(true);
                if (!existing.Resumed) existing.Resume();
                return existing;
            }
            prev?.Pause();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent; activity.Caller = caller; activity.RequestCode = requestCode;
            lock (_lock) _stack.Add(activity);
            try { activity.Create(null); }
            catch { Remove(activity, false); throw; }
            if (activity.IsFinishing)
            {
                Remove(activity, true);
                return activity;
            }
            activity.Start(false);
            activity.Resume();
            if (prev != null && _stack.Contains(prev))
            {
                if (prev.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || prev.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true) Remove(prev, false);
                else prev.Stop();
            }
            Phone.RaiseChanged();
            return activity;
        }

        internal static void Finish(Activity a)
        {
            if (a.IsFinishing) return;
            a.IsFinishing = true;
            // the activity manager takes the result for another app at finish(): it reaches that app even when the process dies right after
            if (!(a.RequestCode >= 0 && a.Caller != null) && a.ResultDataValue != null) lock (ExternalResults) ExternalResults.Add((a.ResultCodeValue, a.ResultDataValue));
            bool creating; lock (_lock) creating = _stack.Contains(a) && !a.Started && !a.Destroyed && a == _stack.LastOrDefault();
            if (!creating) Post(() => Remove(a, true));
        }

        /// <summary>Takes an activity off the stack: pause/stop/destroy it; when it was on top, deliver its result and resume the one below.</summary>
        static void Remove(Activity a, bool resumeNext)
        {
            bool wasTop;
            lock (_lock) { if (!_stack.Contains(a)) return; wasTop = _stack.Last() == a; _stack.Remove(a); }
            a.IsFinishing = true;
            a.Pause();
            var next = Current;
            if (a.RequestCode >= 0 && a.Caller != null && Activities.Contains(a.Caller)) a.Caller.ActivityResult(a.RequestCode, a.ResultCodeValue, a.ResultDataValue);
            if (wasTop && resumeNext && next != null) { if (!next.Started) next.Start(true); if (!next.Resumed) next.Resume(); }
            a.Stop();
            a.Destroy();
            Phone.RaiseChanged();
            if (resumeNext && Current == null) Post(() => { if (Current == null) AllFinished?.Invoke(); });
        }

        // ---- broadcasts ----

        internal static void RegisterReceiver(BroadcastReceiver r, IntentFilter f) { lock (_receivers) _receivers.Add((r, f)); }
        internal static void UnregisterReceiver(BroadcastReceiver r) { lock (_receivers) _receivers.RemoveAll(x => x.receiver == r); }

        /// <summary>Delivers a broadcast on the UI thread to every registered receiver whose filter has the intent's action.</summary>
        public static void SendBroadcast(Intent intent, int resultCode)
        {
            List<BroadcastReceiver> targets;
            lock (_receivers) targets = _receivers.Where(x => x.filter.HasAction(intent.Action)).Select(x => x.receiver).ToList();
            foreach (var r in targets)
                Post(() => { r.ResultCode = (Result)resultCode; r.OnReceive(Application.Context, intent); });
        }

        // ---- permissions ----

        static readonly HashSet<string> Dangerous = new HashSet<string>
        {
            "android.permission.READ_SMS", "android.permission.RECEIVE_SMS", "android.permission.SEND_SMS", "android.permission.READ_PHONE_STATE",
            "android.permission.READ_PHONE_NUMBERS", "android.permission.CALL_PHONE", "android.permission.CAMERA", "android.permission.READ_CONTACTS",
            "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE", "android.permission.ACCESS_FINE_LOCATION",
            "android.permission.ACCESS_COARSE_LOCATION", "android.permission.RECORD_AUDIO", "android.permission.POST_NOTIFICATIONS", "android.permission.READ_MEDIA_IMAGES"
        };
        static readonly HashSet<string> NotForApps = new HashSet<string> { "android.permission.MANAGE_DOCUMENTS", "android.permission.READ_PRIVILEGED_PHONE_STATE", "android.permission.WRITE_SECURE_SETTINGS" };
        /// <summary>Shared with the Plugins stand-in (Essentials/Plugin.Permissions): { "android.permission.X": "granted" | "denied" }.</summary>
        static string GrantsFile => Path.Combine(PhoneSettings.DataFolder, "permissions.json");

        static Newtonsoft.Json.Linq.JObject Grants() { lock (_lock) return File.Exists(GrantsFile) ? Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(GrantsFile)) : new Newtonsoft.Json.Linq.JObject(); }

        public static void Grant(string permission, bool granted)
        {
            lock (_lock) { var g = Grants(); g[permission] = granted ? "granted" : "denied"; File.WriteAllText(GrantsFile, g.ToString()); }
        }

        /// <summary>Whether the app holds a permission: runtime ("dangerous") ones once the user allowed them (&lt;data&gt;/permissions.json),
        /// normal ones always, signature/privileged ones never.</summary>
        public static Permission CheckPermission(string permission) =>
            NotForApps.Contains(permission) ? Permission.Denied : !Dangerous.Contains(permission) || (string)Grants()[permission] == "granted" ? Permission.Granted : Permission.Denied;

        /// <summary>Asks the phone's user for each runtime permission not yet granted, one "permission" dialog at a time (buttons Allow/Deny).</summary>
        public static Task<Permission[]> RequestPermissionsAsync(string[] permissions)
        {
            lock (_lock)
            {
                var task = _permissionQueue.ContinueWith(async _ =>
                {
                    var results = new Permission[permissions.Length];
                    for (int i = 0; i < permissions.Length; i++)
                    {
                        var p = permissions[i];
                        results[i] = CheckPermission(p);
                        if (results[i] == Permission.Granted || NotForApps.Contains(p) || (ManifestFound && !ManifestPermissions.Contains(p))) continue;
                        var (group, what) = Describe(p);
                        var d = Phone.ShowDialog("permission", group, "Allow " + Label + " to " + what + "?", new[] { "Allow", "Deny" });
                        var allowed = await d.Result == "Allow";
                        Grant(p, allowed);
                        if (allowed) results[i] = Permission.Granted;
                    }
                    return results;
                }, TaskScheduler.Default).Unwrap();
                _permissionQueue = task;
                return task;
            }
        }

        static (string group, string what) Describe(string p)
        {
            switch (p.Substring(p.LastIndexOf('.') + 1))
            {
                case "READ_SMS": return ("SMS", "read your SMS messages");
                case "RECEIVE_SMS": return ("SMS", "receive SMS messages");
                case "SEND_SMS": return ("SMS", "send and view SMS messages");
                case "READ_PHONE_STATE": case "READ_PHONE_NUMBERS": case "CALL_PHONE": return ("Phone", "make and manage phone calls");
                case "CAMERA": return ("Camera", "take pictures and record video");
                case "READ_EXTERNAL_STORAGE": case "WRITE_EXTERNAL_STORAGE": case "READ_MEDIA_IMAGES": return ("Storage", "access photos, media and files on your device");
                case "ACCESS_FINE_LOCATION": case "ACCESS_COARSE_LOCATION": return ("Location", "access this device's location");
                case "READ_CONTACTS": return ("Contacts", "access your contacts");
                case "RECORD_AUDIO": return ("Microphone", "record audio");
                case "POST_NOTIFICATIONS": return ("Notifications", "send you notifications");
                default: return (p, "use " + p);
            }
        }

        // ---- the app's manifest and components ----

        static XDocument Manifest
        {
            get
            {
                if (_manifest != null) return _manifest;
                try
                {
                    var res = AppAssembly?.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("AndroidManifest.xml", StringComparison.OrdinalIgnoreCase));
                    if (res != null) using (var s = AppAssembly.GetManifestResourceStream(res)) return _manifest = XDocument.Load(s);
                    foreach (var dir in AppFolders)
                        foreach (var f in new[] { "AndroidManifest.xml", Path.Combine("Properties", "AndroidManifest.xml") })
                            if (File.Exists(Path.Combine(dir, f))) return _manifest = XDocument.Load(Path.Combine(dir, f));
                }
                catch (Exception e) { Console.Error.WriteLine("AndroidManifest.xml unreadable: " + e.Message); }
                return null;
            }
        }

        static bool ManifestFound => Manifest != null;
        public static string PackageName => (string)Manifest?.Root?.Attribute("package") ?? "com.prinero.upi";
        public static string VersionName => (string)Manifest?.Root?.Attribute(A + "versionName") ?? "1.0";
        public static int TargetSdkVersion => int.TryParse((string)Manifest?.Root?.Element("uses-sdk")?.Attribute(A + "targetSdkVersion"), out var v) ? v : PhoneSettings.AndroidVersion;
        public static int VersionCode => int.TryParse((string)Manifest?.Root?.Attribute(A + "versionCode"), out var v) ? v : 1;
        public static string Label => ResolveString((string)Manifest?.Root?.Element("application")?.Attribute(A + "label") ?? AppAssembly?.GetCustomAttribute<ApplicationAttribute>()?.Label) ?? "PrineRo";

        /// <summary>Folders where the app's files lie: beside the app assembly, then beside the phone program.</summary>
        public static IEnumerable<string> AppFolders => new[] { AppAssembly == null ? null : Path.GetDirectoryName(AppAssembly.Location), AppContext.BaseDirectory }.Where(d => !string.IsNullOrEmpty(d)).Distinct();

        /// <summary>"@string/name" from Resources/values*/strings.xml of the app; other text as it is.</summary>
        public static string ResolveString(string value)
        {
            if (value == null || !value.StartsWith("@string/")) return value;
            var name = value.Substring(8);
            foreach (var dir in AppFolders.Select(d => Path.Combine(d, "Resources", "values")).Where(Directory.Exists))
                foreach (var f in Directory.GetFiles(dir, "*.xml"))
                {
                    var s = XDocument.Load(f).Root?.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name);
                    if (s != null) return s.Value;
                }
            return name;
        }
        public static IEnumerable<string> ManifestPermissions => Manifest?.Root?.Elements("uses-permission").Select(e => (string)e.Attribute(A + "name")).Where(n => n != null).ToList() ?? new List<string>();

        static IEnumerable<Type> ActivityTypes => AppAssembly == null ? Enumerable.Empty<Type>()
            : AppAssembly.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ActivityAttribute>() != null);

        public static Type MainLauncherType => ActivityTypes.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher);

        /// <summary>The Java component name of an activity type: [Activity(Name)] or its full C# name.</summary>
        public static string ComponentNameOf(Type t) => t.GetCustomAttribute<ActivityAttribute>()?.Name ?? t.FullName;

        static readonly Dictionary<string, ComponentEnabledState> _enabled = new Dictionary<string, ComponentEnabledState>();
        static string EnabledFile => Path.Combine(PhoneSettings.DataFolder, "system", "components.list");

        internal static void SetEnabled(string component, ComponentEnabledState state)
        {
            lock (_lock)
            {
                var all = File.Exists(EnabledFile) ? File.ReadAllLines(EnabledFile).Where(l => !l.StartsWith(component + "=")).ToList() : new List<string>();
                all.Add(component + "=" + (int)state);
                Directory.CreateDirectory(Path.GetDirectoryName(EnabledFile));
                File.WriteAllLines(EnabledFile, all);
            }
        }

        internal static ComponentEnabledState GetEnabled(string component)
        {
            lock (_lock)
            {
                var line = File.Exists(EnabledFile) ? File.ReadAllLines(EnabledFile).LastOrDefault(l => l.StartsWith(component + "=")) : null;
                return line == null ? ComponentEnabledState.Default : (ComponentEnabledState)int.Parse(line.Substring(component.Length + 1));
            }
        }

        static bool Enabled(Type t)
        {
            var name = ComponentNameOf(t);
            var state = GetEnabled(name);
            if (state != ComponentEnabledState.Default) return state == ComponentEnabledState.Enabled;
            var m = Manifest?.Root?.Element("application")?.Elements("activity").FirstOrDefault(e => (string)e.Attribute(A + "name") == name);
            return (string)m?.Attribute(A + "enabled") != "false" && t.GetCustomAttribute<ActivityAttribute>().Enabled;
        }

        /// <summary>Finds the app's enabled activity whose intent filter (in code or in the manifest) matches an implicit intent.</summary>
        static Type Resolve(Intent intent)
        {
            var scheme = intent.Data?.Scheme;
            foreach (var t in ActivityTypes.Where(Enabled))
            {
                foreach (var f in t.GetCustomAttributes<IntentFilterAttribute>())
                {
                    var schemes = (f.DataSchemes ?? new string[0]).Concat(f.DataScheme == null ? new string[0] : new[] { f.DataScheme }).ToList();
                    if (f.Actions.Contains(intent.Action) && (schemes.Count == 0 ? scheme == null : schemes.Contains(scheme))) return t;
                }
                var name = ComponentNameOf(t);
                var m = Manifest?.Root?.Element("application")?.Elements("activity").FirstOrDefault(e => (string)e.Attribute(A + "name") == name);
                foreach (var f in m?.Elements("intent-filter") ?? Enumerable.Empty<XElement>())
                {
                    var schemes = f.Elements("data").Select(d => (string)d.Attribute(A + "scheme")).Where(s => s != null).ToList();
                    if (f.Elements("action").Any(a => (string)a.Attribute(A + "name") == intent.Action) && (schemes.Count == 0 ? scheme == null : schemes.Contains(scheme))) return t;
                }
            }
            return null;
        }

        /// <summary>"drawable/applogo" for an id of the app's generated Resource class (Resource.Drawable.applogo), or null.</summary>
        public static string ResourceName(int id)
        {
            var designer = AppAssembly?.GetCustomAttribute<ResourceDesignerAttribute>();
            var resource = (designer == null ? null : AppAssembly.GetType(designer.FullName)) ?? AppAssembly?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedTypes().Length > 0);
            foreach (var nested in resource?.GetNestedTypes() ?? new Type[0])
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (f.FieldType == typeof(int) && (int)f.GetValue(null) == id) return nested.Name.ToLowerInvariant() + "/" + f.Name;
            return null;
        }
    }

    [Register("android/app/PendingIntent", DoNotGenerateAcw = true)]
    public sealed class PendingIntent : Java.Lang.Object
    {
        readonly Intent _intent; readonly bool _broadcast; readonly Context _context;
        PendingIntent(Context c, Intent i, bool broadcast) { _context = c; _intent = i; _broadcast = broadcast; }
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, intent, true);
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, intent, false);
        public void Send() => Send((int)Result.Ok);
        public void Send(int code)
        {
            if (_broadcast) ActivityThread.SendBroadcast(_intent, code);
            else ActivityThread.StartActivity(_intent, null, -1);
        }
        public void Cancel() { }
    }

    [Register("android/app/Dialog", DoNotGenerateAcw = true)]
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        PhoneDialog _shown;
        internal string TitleText, MessageText; internal readonly List<(string text, int which, EventHandler<DialogClickEventArgs> handler)> ButtonList = new List<(string, int, EventHandler<DialogClickEventArgs>)>();
        public bool Cancelable { get; set; } = true;
        public bool IsShowing => _shown != null && Phone.Dialogs.Contains(_shown);

        /// <summary>Shows the dialog to the phone's user (Phone.ShowDialog "alert"); the chosen button's handler runs on the UI thread.</summary>
        public virtual void Show()
        {
            var d = _shown = Phone.ShowDialog("alert", TitleText, MessageText, ButtonList.Select(b => b.text));
            d.Result.ContinueWith(t =>
            {
                var b = ButtonList.FirstOrDefault(x => x.text == t.Result);
                if (b.text != null && b.handler != null) UiThread.Current.Post(_ => b.handler(this, new DialogClickEventArgs(b.which)), null);
            }, TaskScheduler.Default);
        }
        public void Dismiss() { if (IsShowing) _shown.Answer(null); }
        public void Cancel() => Dismiss();
        public void SetTitle(string title) => TitleText = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
    }

    [Register("android/app/AlertDialog", DoNotGenerateAcw = true)]
    public class AlertDialog : Dialog
    {
        public void SetMessage(string message) => MessageText = message;

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog _d = new AlertDialog();
            public Builder(Context context) { }
            public Builder SetTitle(string title) { _d.TitleText = title; return this; }
            public Builder SetMessage(string message) { _d.MessageText = message; return this; }
            public Builder SetCancelable(bool cancelable) { _d.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.ButtonList.Add((text, -1, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.ButtonList.Add((text, -2, handler)); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _d.ButtonList.Add((text, -3, handler)); return this; }
            public AlertDialog Create() => _d;
            public AlertDialog Show() { _d.Show(); return _d; }
        }
    }
}

namespace AndroidX.AppCompat.App
{
    [Register("androidx/appcompat/app/AppCompatActivity", DoNotGenerateAcw = true)]
    public class AppCompatActivity : Android.App.Activity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr h, JniHandleOwnership t) : base(h, t) { }
    }
}

namespace AndroidX.Core.Content
{
    [Register("androidx/core/content/ContextCompat", DoNotGenerateAcw = true)]
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Android.App.ActivityThread.CheckPermission(permission);
    }

    /// <summary>content://&lt;authority&gt;/files/&lt;name&gt; URIs for files of the app; the map back to the file lets the "other app" read it.</summary>
    [Register("androidx/core/content/FileProvider", DoNotGenerateAcw = true)]
    public class FileProvider : Java.Lang.Object
    {
        static readonly Dictionary<string, string> _paths = new Dictionary<string, string>();
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var uri = "content://" + authority + "/files/" + Android.Net.Uri.Encode(file.Name);
            lock (_paths) _paths[uri] = file.AbsolutePath;
            return Android.Net.Uri.Parse(uri);
        }
        internal static string PathOf(Android.Net.Uri uri) { lock (_paths) return _paths.TryGetValue(uri.ToString(), out var p) ? p : null; }
    }
}

namespace AndroidX.Core.App
{
    [Register("androidx/core/app/ActivityCompat", DoNotGenerateAcw = true)]
    public class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}
