// Stand-in for the phone (driver API): starts the app as Android does and lets a user or a test tap, type, pick and answer on its screens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Headless;
using Application = Xamarin.Forms.Application;

namespace PrineRoPhone
{
    /// <summary>A command the phone could not carry out (no such control, disabled, no dialog...). The app's own exceptions go to Errors.</summary>
    public class PhoneException : Exception { public PhoneException(string message) : base(message) { } }

    public sealed class Sms
    {
        public string From { get; set; }
        public string Text { get; set; }
        public string Time { get; set; }
        public override string ToString() => $"{Time} {From}: {Text}";
    }

    /// <summary>The phone as tests and the phone program drive it. One per process (the app and the stand-ins keep static state).</summary>
    public sealed class PhoneDriver : IDisposable
    {
        readonly string _appAssembly;
        readonly List<Exception> _errors = new List<Exception>();
        bool _started, _sleeping;

        public PhoneDriver(string appAssembly = "PrineRo.Droid") { _appAssembly = appAssembly; }

        /// <summary>How long a command waits for the app to settle (UI queue empty, no async handler running unless it waits on a dialog).</summary>
        public TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(15);
        /// <summary>Exceptions the app threw (in handlers, posted work, async void methods), oldest first.</summary>
        public IReadOnlyList<Exception> Errors { get { lock (_errors) return _errors.ToList(); } }
        /// <summary>Raised when the app's last activity finishes.</summary>
        public event Action AppClosed;
        /// <summary>Raised when the app kills its own process (Process.KillProcess); the phone is stopped then (a test may end its process).</summary>
        public event Action ProcessKilled;
        public bool AppRunning => _started && ActivityThread.Current != null;

        public Page CurrentPage => OnUi(() => Phone.CurrentPage);
        public IReadOnlyList<PhoneDialog> Dialogs => Phone.Dialogs;
        public IReadOnlyList<string> Toasts { get { lock (Phone.Toasts) return Phone.Toasts.ToList(); } }
        public string Loading => Phone.Loading;
        public Activity CurrentActivity => ActivityThread.Current;

        // ---- start and stop ----

        /// <summary>Boots the phone: HOME = &lt;data&gt;/home, UI thread, then the app's MainLauncher activity; waits until the first screen settles.</summary>
        public void Start()
        {
            if (_started) throw new PhoneException("The phone is already started");
            var data = PhoneSettings.DataFolder;
            var home = Path.Combine(data, "home");
            Directory.CreateDirectory(Path.Combine(home, "Documents"));   // Personal/MyDocuments: "" on Linux unless it exists
            Directory.CreateDirectory(Path.Combine(home, ".local", "share"));
            Environment.SetEnvironmentVariable("HOME", home);
            foreach (var v in new[] { "XDG_DATA_HOME", "XDG_CONFIG_HOME", "XDG_CACHE_HOME" }) Environment.SetEnvironmentVariable(v, null);
            UiThread.UnhandledException += Record;
            Phone.Changed += OnChanged;
            ActivityThread.ProcessKilled += OnKilled;
            ActivityThread.AllFinished += OnAllFinished;
            _ = UiThread.Current;
            _started = true;
            var app = Assembly.Load(_appAssembly);
            try { ActivityThread.Launch(app); }
            catch (Exception e) { Record(e); }
            WaitIdle();
        }

        /// <summary>Closes the app's activities and clears what the phone shows (dialogs, popups, toasts).</summary>
        public void Stop()
        {
            if (!_started) return;
            ActivityThread.AllFinished -= OnAllFinished;
            try { UiThread.Invoke(ActivityThread.FinishAll); WaitIdle(TimeSpan.FromSeconds(3)); } catch (Exception e) { Record(e); }
            Phone.Reset();
            UiThread.UnhandledException -= Record;
            Phone.Changed -= OnChanged;
            ActivityThread.ProcessKilled -= OnKilled;
            _started = false;
        }

        public void Dispose() => Stop();

        void OnKilled() { _started = false; ProcessKilled?.Invoke(); }
        // a splash finishing before the activity it started is created is no close: check once the queued start has run
        void OnAllFinished() => UiThread.Current.Post(_ => { if (ActivityThread.Current == null) AppClosed?.Invoke(); }, null);

        void Record(Exception e)
        {
            while ((e is TargetInvocationException || e is TypeInitializationException || e is AggregateException && ((AggregateException)e).InnerExceptions.Count == 1) && e.InnerException != null) e = e.InnerException;
            lock (_errors) _errors.Add(e);
        }

        /// <summary>Returns and clears the app's exceptions recorded so far.</summary>
        public IReadOnlyList<Exception> TakeErrors() { lock (_errors) { var l = _errors.ToList(); _errors.Clear(); return l; } }

        /// <summary>Waits until the app is idle (or waits only on the phone's user), then until the screen has stayed unchanged for
        /// 200 ms (at most 2 s more: work started elsewhere, e.g. a second dialog, shows up); false when the timeout passed first.</summary>
        public bool WaitIdle(TimeSpan? timeout = null)
        {
            var end = DateTime.UtcNow + (timeout ?? IdleTimeout);
            var settleEnd = DateTime.MaxValue;
            while (true)
            {
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !UiThread.WaitIdle(left)) return false;
                if (settleEnd == DateTime.MaxValue) settleEnd = DateTime.UtcNow.AddSeconds(2);
                int before = Volatile.Read(ref _changes);
                Thread.Sleep(200);
                if (Volatile.Read(ref _changes) == before || DateTime.UtcNow >= settleEnd) return UiThread.WaitIdle(TimeSpan.FromMilliseconds(Math.Max(50, Math.Min(1000, (end - DateTime.UtcNow).TotalMilliseconds))));
            }
        }

        int _changes;
        void OnChanged() => Interlocked.Increment(ref _changes);

        /// <summary>Lets the phone run for a while (timers, server calls), then waits until idle.</summary>
        public void Wait(TimeSpan time) { Thread.Sleep(time); WaitIdle(); }

        // ---- what the phone shows ----

        public string Screen() => ScreenText.Render(this);

        /// <summary>The control named <paramref name="name"/> on the screen (x:Name, "list[2]", "component/child" or visible text).</summary>
        public T Find<T>(string name) where T : class => OnUi(() => Resolve(name, e => e is T) as T ?? Descendant<T>(Resolve(name)) ?? throw new PhoneException($"'{name}' is no {typeof(T).Name}"));
        public Element Find(string name) => OnUi(() => Resolve(name));
        /// <summary>True when a visible control with this name or text is on the screen.</summary>
        public bool Has(string name) => OnUi(() => { try { Resolve(name); return true; } catch (PhoneException) { return false; } });
        /// <summary>The texts shown in row <paramref name="index"/> of a list (as the screen lists them).</summary>
        public IReadOnlyList<string> RowTexts(string listName, int index) => OnUi(() =>
        {
            var row = Resolve($"{listName}[{index}]");
            return ScreenText.Controls(row, 0).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)).ToList();
        });

        // ---- commands ----

        /// <summary>A tap: Button/ImageButton click (and command), CheckBox toggle, toolbar/menu item, list row (ItemSelected + ItemTapped),
        /// TapGestureRecognizer on the control or an ancestor, tab title; on an input it gives focus.</summary>
        public void Tap(string name) => Command(() =>
        {
            var e = Resolve(name, Tappable);
            if (!Enabled(e)) throw new PhoneException($"'{name}' is disabled");
            switch (e)
            {
                case Button b: if (!b.SendClicked()) throw new PhoneException($"'{name}' is disabled"); return;
                case ImageButton ib: if (!ib.SendClicked()) throw new PhoneException($"'{name}' is disabled"); return;
                case CheckBox cb: cb.IsChecked = !cb.IsChecked; return;
                case MenuItem mi: mi.Activate(); return;
                case Page p when p.Parent is TabbedPage tp: tp.CurrentPage = p; return;
                case MasterDetailPage md: md.IsPresented = !md.IsPresented; return;
                case InputView _: case Picker _: case DatePicker _: ((VisualElement)e).Focus(); if (!HasTapGesture(e)) return; break;
            }
            for (var x = e; x != null && !(x is Page); x = x.Parent)
            {
                if (x is View v && HasTapGesture(v)) { if (!Enabled(v)) throw new PhoneException($"'{name}' is disabled"); v.SendTapped(); return; }
                if (x is Cell c && c.Parent is ListView lv) { TapRow(lv, c); return; }
            }
            throw new PhoneException($"'{name}' does not react to taps ({e.GetType().Name})");
        });

        /// <summary>Types into an Entry/Editor (or the first one inside the named component) as a user does: focus, one TextChanged per
        /// character (the keys go to that input; when the app moves the focus to another input, to that one, so auto-advancing PIN boxes
        /// work), then Unfocused and Completed.</summary>
        public void Type(string name, string text) => Command(() =>
        {
            var input = Resolve(name, e => e is InputView) as InputView ?? Descendant<InputView>(Resolve(name)) ?? throw new PhoneException($"'{name}' is no text input");
            if (!Enabled(input) || input.IsReadOnly) throw new PhoneException($"'{name}' does not take text (disabled or read-only)");
            if (!input.Focus()) throw new PhoneException($"'{name}' can not get focus");
            if (!string.IsNullOrEmpty(input.Text)) input.Text = "";
            var target = input;
            foreach (var ch in text ?? "")
            {
                target.Text = (target.Text ?? "") + ch;
                if (!target.IsFocused) target = FocusedInput() ?? target;
            }
            target.Unfocus();
            if (target is Entry en) en.SendCompleted(); else if (target is Editor ed) ed.SendCompleted();
        });

        /// <summary>Picks an item of a Picker (by its shown text, or "#index"), or taps the first row of a ListView whose texts contain it.</summary>
        public void Pick(string name, string item) => Command(() =>
        {
            var e = Resolve(name, x => x is Picker || x is ListView);
            if (!(e is Picker) && !(e is ListView)) e = Descendant<Picker>(e) ?? (Element)Descendant<ListView>(e) ?? throw new PhoneException($"'{name}' is no picker or list");
            if (!Enabled(e)) throw new PhoneException($"'{name}' is disabled");
            if (e is ListView lv)
            {
                var row = lv.Rows.FirstOrDefault(r => ScreenText.Controls(r.Cell, 0).Any(c => Same(c.Text, item)))
                    ?? lv.Rows.FirstOrDefault(r => ScreenText.Controls(r.Cell, 0).Any(c => c.Text != null && c.Text.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0))
                    ?? throw new PhoneException($"No row of '{name}' shows '{item}'");
                TapRow(lv, row.Cell);
                return;
            }
            var p = (Picker)e;
            var items = p.Items.ToList();
            int i = item.StartsWith("#") && int.TryParse(item.Substring(1), out var n) ? n : items.FindIndex(s => s == item);
            if (i < 0) i = items.FindIndex(s => Same(s, item));
            if (i < 0 || i >= items.Count) throw new PhoneException($"'{name}' has no item '{item}' (items: {string.Join(", ", items)})");
            p.Focus();
            p.SelectedIndex = i;
            p.Unfocus();
        });

        /// <summary>Sets a DatePicker's date as the date dialog does (focus, date, unfocus).</summary>
        public void Date(string name, DateTime date) => Command(() =>
        {
            var dp = Resolve(name, e => e is DatePicker) as DatePicker ?? Descendant<DatePicker>(Resolve(name)) ?? throw new PhoneException($"'{name}' is no date picker");
            if (!Enabled(dp)) throw new PhoneException($"'{name}' is disabled");
            dp.Focus();
            dp.Date = date.Date;
            dp.Unfocus();
        });

        /// <summary>Ticks (or with false clears) a CheckBox.</summary>
        public void Check(string name, bool value = true) => Command(() =>
        {
            var cb = Resolve(name, e => e is CheckBox) as CheckBox ?? Descendant<CheckBox>(Resolve(name)) ?? throw new PhoneException($"'{name}' is no check box");
            if (!Enabled(cb)) throw new PhoneException($"'{name}' is disabled");
            cb.IsChecked = value;
        });

        /// <summary>The back key: an open dialog with a Cancel button is cancelled; otherwise the activity's OnBackPressed (popup, modal, navigation).</summary>
        public void Back()
        {
            var d = Dialogs.LastOrDefault();
            if (d != null)
            {
                var cancel = d.Buttons.FirstOrDefault(b => Same(b, "Cancel"));
                if (cancel == null) throw new PhoneException($"The open {d.Kind} dialog can not be cancelled; answer it ({string.Join(" | ", d.Buttons)})");
                d.Answer(cancel);
                WaitIdle();
                return;
            }
            Command(() => ActivityThread.Current?.OnBackPressed());
        }

        /// <summary>Answers the newest open dialog offering <paramref name="button"/> (alert, action sheet, permission, PIN screen...);
        /// a prompt or file-pick dialog takes any text (the typed text or the picked file's path).</summary>
        public void Answer(string button)
        {
            var open = Dialogs;
            if (open.Count == 0) throw new PhoneException("No dialog is open");
            var d = open.LastOrDefault(x => x.Buttons.Any(b => b == button)) ?? open.LastOrDefault(x => x.Buttons.Any(b => Same(b, button)));
            if (d != null) d.Answer(d.Buttons.First(b => Same(b, button)));
            else if (open.Last().Kind == "prompt" || open.Last().Kind == "filepick") open.Last().Answer(button);
            else throw new PhoneException($"No open dialog has '{button}' (buttons: {string.Join(" | ", open.Last().Buttons)})");
            WaitIdle();
        }

        /// <summary>Fills a field of the newest open form dialog (the CL PIN screen: "MPIN", "OTP"...); then Answer("Submit").</summary>
        public void Fill(string field, string value)
        {
            var d = Dialogs.LastOrDefault(x => x.Fields.Keys.Any(k => Same(k, field)))
                ?? throw new PhoneException($"No open dialog has a field '{field}'");
            d.Fields[d.Fields.Keys.First(k => Same(k, field))] = value;
            Phone.RaiseChanged();
        }

        /// <summary>Another app opens a link (ACTION_VIEW, e.g. upi://pay?...): the activity whose intent filter takes it starts.</summary>
        public void Open(string uri)
        {
            if (!_started) throw new PhoneException("The phone is not started");
            if (string.IsNullOrWhiteSpace(uri)) throw new PhoneException("open wants a URI");
            _sleeping = false;
            try { ActivityThread.OpenUri(uri); } catch (Exception e) { Record(e); }
            WaitIdle();
        }

        /// <summary>Home key: the activity pauses and stops (App.OnSleep).</summary>
        public void Sleep() { ActivityThread.MoveToBackground(); _sleeping = true; WaitIdle(); }
        /// <summary>Back to the app: the activity restarts and resumes (App.OnResume).</summary>
        public void Resume() { ActivityThread.BringToForeground(); _sleeping = false; WaitIdle(); }
        public bool Sleeping => _sleeping;

        /// <summary>The SMS the bank sent to this phone (POST &lt;server&gt;sms/inbox {"Number"}), oldest first.</summary>
        public IReadOnlyList<Sms> Inbox(string number = null)
        {
            using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
            {
                var body = JsonSerializer.Serialize(new { Number = number ?? PhoneSettings.PhoneNumber });
                var resp = http.PostAsync(PhoneSettings.ServerUrl + "sms/inbox", new StringContent(body, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                var json = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!resp.IsSuccessStatusCode) throw new PhoneException($"SMS inbox: HTTP {(int)resp.StatusCode} {json}");
                using (var doc = JsonDocument.Parse(json))
                {
                    if (!doc.RootElement.TryGetProperty("Messages", out var list) || list.ValueKind != JsonValueKind.Array) return new List<Sms>();
                    string S(JsonElement m, string p) => m.TryGetProperty(p, out var v) ? (v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString()) : null;
                    return list.EnumerateArray().Select(m => new Sms { From = S(m, "From"), Text = S(m, "Text"), Time = S(m, "Time") }).ToList();
                }
            }
        }

        // ---- helpers ----

        void Command(Action action)
        {
            if (!_started) throw new PhoneException("The phone is not started");
            if (_sleeping) throw new PhoneException("The app is in the background (resume it first)");
            OnUi(() =>
            {
                // finding the control may throw PhoneException (passed on); what the app's handlers throw is recorded
                try { action(); }
                catch (PhoneException) { throw; }
                catch (Exception e) { Record(e); }
                return 0;
            });
            WaitIdle();
        }

        /// <summary>Runs on the phone's UI thread and waits (up to IdleTimeout: a UI thread blocked by the app is reported, not waited on forever).</summary>
        internal T OnUi<T>(Func<T> f)
        {
            if (UiThread.IsUiThread) return f();
            T result = default; ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                UiThread.Current.Post(_ => { try { result = f(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } }, null);
                if (!done.Wait(IdleTimeout)) throw new PhoneException("The phone's UI thread is busy (blocked by the app)");
            }
            error?.Throw();
            return result;
        }

        static bool Same(string a, string b) => a != null && b != null && Norm(a).Equals(Norm(b), StringComparison.OrdinalIgnoreCase);
        static string Norm(string s) => string.Join(" ", s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

        static bool HasTapGesture(Element e) => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => g.NumberOfTapsRequired <= 1);

        static bool Tappable(Element e)
        {
            if (e is Button || e is ImageButton || e is CheckBox || e is MenuItem || e is Cell || e is Page) return true;
            for (var x = e; x != null && !(x is Page); x = x.Parent) if (HasTapGesture(x) || x is Cell) return true;
            return false;
        }

        internal static bool Enabled(Element e)
        {
            for (var x = e; x != null; x = x.Parent)
                if (x is VisualElement v && !v.IsEnabled || x is Cell c && !c.IsEnabled || x is MenuItem m && !m.IsEnabled) return false;
            return true;
        }

        static void TapRow(ListView lv, Cell cell)
        {
            var row = lv.Rows.FirstOrDefault(r => r.Cell == cell) ?? throw new PhoneException("The row is no longer in the list");
            lv.SendItemTapped(row.Item);
        }

        static InputView FocusedInput()
        {
            var page = Phone.CurrentPage;
            return page == null ? null : ScreenText.Walk(page).OfType<InputView>().FirstOrDefault(i => i.IsFocused);
        }

        static T Descendant<T>(Element e) where T : class => e == null ? null : ScreenText.Walk(e).OfType<T>().FirstOrDefault();

        /// <summary>Finds a visible control on the current screen: "name", "list[2]", "a/b" (b inside a), else by visible text
        /// (exact, then ignoring case and spacing), else by kind ("CheckBox"); among several, the first that <paramref name="prefer"/> accepts,
        /// else the control beside a label with that text (an unnamed check box or input); "name[2]" that is no list: the third control
        /// the screen shows under that name, text or kind.</summary>
        Element Resolve(string name, Func<Element, bool> prefer = null)
        {
            var page = Phone.CurrentPage ?? throw new PhoneException("No page is shown" + (ActivityThread.Current == null ? " (the app is not running)" : ""));
            if (string.IsNullOrWhiteSpace(name)) throw new PhoneException("No name given");
            var found = Lookup(page, name, prefer);
            if (found == null && name.Contains('/'))
            {
                Element scope = page;
                foreach (var part in name.Split('/'))
                    if (scope != null) scope = Lookup(scope, part, prefer);
                found = scope;
            }
            for (Element e = page; found == null && e != null; e = e.Parent)
            {
                if (e.Parent is TabbedPage tabs) found = tabs.Children.FirstOrDefault(t => t.Title == name) ?? tabs.Children.FirstOrDefault(t => Same(t.Title, name));
                if (e is MasterDetailPage md && Same(name, "menu")) found = md;
            }
            return found ?? throw new PhoneException($"No '{name}' on {ScreenText.PageName(page)}; named here: " + string.Join(", ", ScreenText.Walk(page).Select(e => e.StyleId).Where(n => n != null).Distinct()));
        }

        static Element Lookup(Element root, string name, Func<Element, bool> prefer)
        {
            var m = System.Text.RegularExpressions.Regex.Match(name, @"^(.*)\[(\d+)\]$");
            if (m.Success)
            {
                var lv = Lookup(root, m.Groups[1].Value, e => e is ListView);
                lv = lv as ListView ?? Descendant<ListView>(lv);
                int i = int.Parse(m.Groups[2].Value);
                if (lv == null)
                {
                    var shown = ScreenText.Controls(root, 0).Select(c => c.Element).Where(e => Named(e, m.Groups[1].Value)).ToList();
                    return shown.Count == 0 ? null : i < shown.Count ? shown[i] : throw new PhoneException($"The screen shows {shown.Count} '{m.Groups[1].Value}', no [{i}]");
                }
                var rows = ((ListView)lv).Rows;
                return i < rows.Count ? rows[i].Cell : throw new PhoneException($"'{m.Groups[1].Value}' has {rows.Count} rows, no row {i}");
            }
            var all = ScreenText.Walk(root).ToList();
            Element Pick(IEnumerable<Element> c)
            {
                var l = c.ToList();
                return (prefer == null ? null : l.FirstOrDefault(prefer) ?? l.Select(e => Beside(e, prefer)).FirstOrDefault(e => e != null)) ?? l.FirstOrDefault();
            }
            return Pick(all.Where(e => e.StyleId == name))
                ?? Pick(all.Where(e => ScreenText.TextOf(e) == name))
                ?? Pick(all.Where(e => Same(ScreenText.TextOf(e), name)))
                ?? Pick(all.Where(e => ScreenText.ImageOf(e) is string f && (Same(f, name) || Same(Path.GetFileNameWithoutExtension(f), name))))
                ?? Pick(all.Where(e => OfKind(e, name)));
        }

        static bool Named(Element e, string name) => e.StyleId == name || Same(ScreenText.TextOf(e), name) || OfKind(e, name);

        // the kind the screen prints: the control's type or the Forms type it builds on ("FinPicker(Picker)")
        static bool OfKind(Element e, string name)
        {
            for (var t = e.GetType(); t != null; t = t.BaseType)
            {
                if (Same(t.Name, name)) return true;
                if (t.Assembly == typeof(Element).Assembly) return false;
            }
            return false;
        }

        // the control a label stands beside in its layout (nearest first, the one before it on a tie), as a check box and its text
        static Element Beside(Element label, Func<Element, bool> prefer)
        {
            if (!(label is Label) || label.Parent == null) return null;
            var kids = ScreenText.Walk(label.Parent).Where(e => e.Parent == label.Parent).ToList();
            var at = kids.IndexOf(label);
            return kids.Select((e, k) => (e, far: Math.Abs(k - at) * 2 + (k < at ? 0 : 1))).Where(x => x.e != label).OrderBy(x => x.far)
                .Select(x => prefer(x.e) ? x.e : ScreenText.Walk(x.e).FirstOrDefault(prefer)).FirstOrDefault(e => e != null);
        }
    }
}
