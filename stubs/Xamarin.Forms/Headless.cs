// Stand-in for Xamarin.Forms (headless seam): phone settings, dialogs, current page, and the phone's UI thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms.Headless
{
    public static class PhoneSettings
    {
        static string Env(string name, string def) { var v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? def : v; }

        static string _dataFolder;
        /// <summary>Fixed at first read (and written back to PRINERO_PHONE_DATA) so a later HOME change does not move it.</summary>
        public static string DataFolder
        {
            get
            {
                if (_dataFolder == null)
                {
                    var home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    var dir = Path.GetFullPath(Env("PRINERO_PHONE_DATA", Path.Combine(home, ".prinero", "phone")));
                    Environment.SetEnvironmentVariable("PRINERO_PHONE_DATA", dir);
                    _dataFolder = dir;
                }
                Directory.CreateDirectory(_dataFolder);
                return _dataFolder;
            }
        }
        public static string PhoneNumber => Env("PRINERO_PHONE_NUMBER", "919876543210");
        public static string Sim2Number => Env("PRINERO_PHONE_SIM2", null);
        public static string Imei => Env("PRINERO_PHONE_IMEI", "356938035643809");
        public static int AndroidVersion => int.TryParse(Env("PRINERO_ANDROID_VERSION", "29"), out var v) ? v : 29;
        public static string ServerUrl { get { var u = Env("PRINERO_SERVER_URL", "http://127.0.0.1:5080/"); return u.EndsWith("/") ? u : u + "/"; } }
    }

    public sealed class PhoneDialog
    {
        readonly TaskCompletionSource<string> _tcs = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal PhoneDialog(string kind, string title, string message, IEnumerable<string> buttons, IEnumerable<string> fields)
        {
            Kind = kind; Title = title; Message = message;
            Buttons = (buttons ?? Enumerable.Empty<string>()).Where(b => b != null).ToList().AsReadOnly();
            Fields = new Dictionary<string, string>();
            foreach (var f in fields ?? Enumerable.Empty<string>()) Fields[f] = null;
        }

        public string Kind { get; }
        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }
        public IDictionary<string, string> Fields { get; }
        public Task<string> Result => _tcs.Task;

        public void Answer(string button)
        {
            Phone.Remove(this);
            _tcs.TrySetResult(button);
            Phone.RaiseChanged();
        }

        public override string ToString() => $"[{Kind}] {Title}: {Message} ({string.Join(" | ", Buttons)})";
    }

    public static class Phone
    {
        static readonly object _lock = new object();
        static readonly List<PhoneDialog> _dialogs = new List<PhoneDialog>();
        static string _loading;

        static Phone()
        {
            var toasts = new ObservableCollection<string>(); toasts.CollectionChanged += (s, e) => RaiseChanged(); Toasts = toasts;
            var popups = new ObservableCollection<Page>(); popups.CollectionChanged += (s, e) => RaiseChanged(); Popups = popups;
        }

        public static PhoneDialog ShowDialog(string kind, string title, string message, IEnumerable<string> buttons, IEnumerable<string> fields = null)
        {
            var d = new PhoneDialog(kind, title, message, buttons, fields);
            lock (_lock) _dialogs.Add(d);
            RaiseChanged();
            return d;
        }

        internal static void Remove(PhoneDialog d) { lock (_lock) _dialogs.Remove(d); }

        public static IReadOnlyList<PhoneDialog> Dialogs { get { lock (_lock) return _dialogs.ToList().AsReadOnly(); } }

        public static string Loading { get => _loading; set { _loading = value; RaiseChanged(); } }
        public static IList<string> Toasts { get; }
        public static IList<Page> Popups { get; }
        /// <summary>Uris the app asked the system to open (Device.OpenUri, Launcher...), newest last.</summary>
        public static IList<string> OpenedUris { get; } = new List<string>();

        public static Page CurrentPage
        {
            get
            {
                var popup = Popups.LastOrDefault();
                if (popup != null) return popup;
                var app = Application.Current;
                if (app == null) return null;
                var modal = app.ModalStackInternal.LastOrDefault();
                return Page.Visible(modal ?? app.MainPage);
            }
        }

        public static event Action Changed;
        public static void RaiseChanged() { try { Changed?.Invoke(); } catch (Exception e) { Console.Error.WriteLine("Phone.Changed handler failed: " + e); } }

        public static void Reset()
        {
            List<PhoneDialog> open;
            lock (_lock) { open = _dialogs.ToList(); _dialogs.Clear(); }
            foreach (var d in open) d.Answer(null);
            Popups.Clear(); Toasts.Clear(); OpenedUris.Clear(); _loading = null;
            RaiseChanged();
        }
    }

    public sealed class UiThread : SynchronizationContext
    {
        static readonly object _startLock = new object();
        static UiThread _current;
        readonly BlockingCollection<(SendOrPostCallback cb, object state)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread _thread;
        int _operations, _busy;

        /// <summary>Raised (on the UI thread) when a posted callback or an async-void handler throws; default writes to stderr.</summary>
        public static event Action<Exception> UnhandledException;

        UiThread()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
            _thread.Start();
        }

        public static new UiThread Current
        {
            get
            {
                if (_current == null) lock (_startLock) if (_current == null) _current = new UiThread();
                return _current;
            }
        }

        internal static bool Started => _current != null;
        public static bool IsUiThread => _current != null && Thread.CurrentThread == _current._thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var item in _queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref _busy);
                try { item.cb(item.state); }
                catch (Exception e) { Report(e); }
                finally { Interlocked.Decrement(ref _busy); }
            }
        }

        static void Report(Exception e)
        {
            if (UnhandledException != null) UnhandledException(e);
            else Console.Error.WriteLine("Unhandled exception on the UI thread: " + e);
        }

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == _thread) { d(state); return; }
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ => { try { d(state); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } }, null);
                done.Wait();
            }
            error?.Throw();
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref _operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        public static void Invoke(Action a) => Current.Send(_ => a(), null);

        public static Task InvokeAsync(Func<Task> f)
        {
            var tcs = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            Current.Post(async _ =>
            {
                try { await f(); tcs.TrySetResult(null); }
                catch (Exception e) { tcs.TrySetException(e); }
            }, null);
            return tcs.Task;
        }

        public static bool WaitIdle(TimeSpan timeout)
        {
            var ui = Current;
            var end = DateTime.UtcNow + timeout;
            int quiet = 0;
            while (true)
            {
                bool idle = ui._queue.Count == 0 && Volatile.Read(ref ui._busy) == 0
                    && Volatile.Read(ref ui._operations) <= Phone.Dialogs.Count;
                quiet = idle ? quiet + 1 : 0;
                if (quiet >= 3) return true;            // stays idle for a few polls (timers, continuations in flight)
                if (DateTime.UtcNow >= end) return false;
                Thread.Sleep(10);
            }
        }
    }
}
