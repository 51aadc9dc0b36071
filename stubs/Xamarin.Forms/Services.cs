// Stand-in for Xamarin.Forms (services): Device, DependencyService, MessagingCenter, Command, OnPlatform/OnIdiom, animations, export attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms.Headless;

namespace Xamarin.Forms
{
    public enum TargetPlatform { Other, iOS, Android, WinPhone, Windows }
    public enum TargetIdiom { Unsupported, Phone, Tablet, Desktop, TV, Watch }

    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string UWP = "UWP";
        public const string macOS = "macOS";
        public const string GTK = "GTK";
        public const string Tizen = "Tizen";
        public const string WPF = "WPF";

        public static string RuntimePlatform => Android;
        public static TargetPlatform OS => TargetPlatform.Android;
        public static TargetIdiom Idiom { get; set; } = TargetIdiom.Phone;
        public static FlowDirection FlowDirection => FlowDirection.LeftToRight;
        public static IReadOnlyList<string> Flags { get; private set; } = new List<string>();
        public static void SetFlags(IReadOnlyList<string> flags) => Flags = flags;

        public static bool IsInvokeRequired => !UiThread.IsUiThread;

        public static void BeginInvokeOnMainThread(Action action) => UiThread.Current.Post(_ => action(), null);

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            if (UiThread.IsUiThread) { action(); return Task.CompletedTask; }
            return UiThread.InvokeAsync(() => { action(); return Task.CompletedTask; });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            if (UiThread.IsUiThread) return Task.FromResult(func());
            T result = default;
            return UiThread.InvokeAsync(() => { result = func(); return Task.CompletedTask; }).ContinueWith(t => { t.GetAwaiter().GetResult(); return result; });
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => UiThread.IsUiThread ? funcTask() : UiThread.InvokeAsync(funcTask);

        /// <summary>Ticks on the UI thread every interval while the callback returns true.</summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => UiThread.Current.Post(__ =>
            {
                bool again;
                try { again = callback(); } catch { timer.Dispose(); throw; }
                if (again) timer.Change(interval, Timeout.InfiniteTimeSpan); else timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>Recorded in Phone.OpenedUris (the phone has no browser or dialer).</summary>
        public static void OpenUri(Uri uri) { Phone.OpenedUris.Add(uri?.ToString()); Phone.RaiseChanged(); }

        public static double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => GetNamedSize(size, targetElementType);
        public static double GetNamedSize(NamedSize size, Element targetElement) => GetNamedSize(size, targetElement?.GetType());
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return targetElementType == typeof(Button) ? 14 : targetElementType == typeof(Label) ? 14 : 18;
            }
        }

        public static void OnPlatform(Action iOS = null, Action Android = null, Action WinPhone = null, Action Default = null)
            => (Android ?? Default)?.Invoke();

        public static T OnPlatform<T>(T iOS, T Android, T WinPhone) => Android;

        public static class Styles
        {
            public const string TitleStyleKey = "TitleStyle";
            public const string SubtitleStyleKey = "SubtitleStyle";
            public const string BodyStyleKey = "BodyStyle";
            public const string ListItemTextStyleKey = "ListItemTextStyle";
            public const string ListItemDetailTextStyleKey = "ListItemDetailTextStyle";
            public const string CaptionStyleKey = "CaptionStyle";
        }
    }

    [ContentProperty(nameof(Platforms))]
    public class OnPlatform<T>
    {
        public T Default { get; set; }
        public T iOS { get; set; }
        T _android; bool _androidSet;
        public T Android { get => _android; set { _android = value; _androidSet = true; } }
        public T WinPhone { get; set; }
        public IList<On> Platforms { get; } = new List<On>();

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            foreach (var on in onPlatform.Platforms)
                if (on.Platform != null && on.Platform.Contains(Device.RuntimePlatform))
                    return Values.TryConvert(on.Value, typeof(T), out var v) ? (T)v : onPlatform.Default;
            return onPlatform._androidSet ? onPlatform.Android : onPlatform.Default;
        }
    }

    [ContentProperty(nameof(Value))]
    public sealed class On
    {
        public IList<string> Platform { get; set; } = new List<string>();
        public object Value { get; set; }
    }

    public sealed class OnIdiom<T>
    {
        public T Phone { get; set; }
        public T Tablet { get; set; }
        public T Desktop { get; set; }
        public T TV { get; set; }
        public T Watch { get; set; }
        public T Default { get; set; }

        public static implicit operator T(OnIdiom<T> onIdiom)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Tablet: return onIdiom.Tablet;
                case TargetIdiom.Desktop: return onIdiom.Desktop;
                case TargetIdiom.TV: return onIdiom.TV;
                case TargetIdiom.Watch: return onIdiom.Watch;
                default: return onIdiom.Phone;
            }
        }
    }

    public enum DependencyFetchTarget { GlobalInstance, NewInstance }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) { Implementor = implementorType; }
        public Type Implementor { get; }
    }

    public static class DependencyService
    {
        static readonly object _lock = new object();
        static readonly List<Type> _types = new List<Type>();
        static readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();
        static readonly HashSet<Assembly> _scanned = new HashSet<Assembly>();

        static void Scan()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || !_scanned.Add(asm)) continue;
                IEnumerable<DependencyAttribute> attrs;
                try { attrs = asm.GetCustomAttributes<DependencyAttribute>().ToList(); } catch { continue; }
                foreach (var a in attrs) if (a.Implementor != null && !_types.Contains(a.Implementor)) _types.Add(a.Implementor);
            }
        }

        static Type Find(Type t)
        {
            var exact = _types.FirstOrDefault(x => x == t);
            return exact ?? _types.FirstOrDefault(t.IsAssignableFrom);
        }

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            lock (_lock)
            {
                if (_singletons.TryGetValue(typeof(T), out var single) && fetchTarget == DependencyFetchTarget.GlobalInstance) return (T)single;
                var impl = Find(typeof(T));
                if (impl == null) { Scan(); impl = Find(typeof(T)); }
                if (impl == null) return _singletons.TryGetValue(typeof(T), out single) ? (T)single : null;
                if (fetchTarget == DependencyFetchTarget.NewInstance) return (T)Activator.CreateInstance(impl);
                if (!_singletons.TryGetValue(impl, out var inst)) _singletons[impl] = inst = Activator.CreateInstance(impl);
                _singletons[typeof(T)] = inst;
                return (T)inst;
            }
        }

        public static T Resolve<T>(DependencyFetchTarget fallbackFetchTarget = DependencyFetchTarget.GlobalInstance) where T : class => Get<T>(fallbackFetchTarget);

        public static void Register<T>() where T : class { lock (_lock) if (!_types.Contains(typeof(T))) _types.Insert(0, typeof(T)); }

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (_lock) { _types.Remove(typeof(TImpl)); _types.Insert(0, typeof(TImpl)); _singletons.Remove(typeof(T)); }
        }

        public static void RegisterSingleton<T>(T instance) where T : class { lock (_lock) _singletons[typeof(T)] = instance; }
    }

    public static class MessagingCenter
    {
        sealed class Sub { public WeakReference Subscriber; public string Message; public Type Sender; public Type Args; public Delegate Callback; public object Source; }
        static readonly List<Sub> _subs = new List<Sub>();

        static void Add(object subscriber, string message, Type sender, Type args, Delegate cb, object source)
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            lock (_subs) _subs.Add(new Sub { Subscriber = new WeakReference(subscriber), Message = message, Sender = sender, Args = args, Callback = cb, Source = source });
        }

        static void Deliver(string message, Type senderType, Type argsType, object sender, Action<Delegate> invoke)
        {
            List<Sub> targets;
            lock (_subs)
            {
                _subs.RemoveAll(s => !s.Subscriber.IsAlive);
                targets = _subs.Where(s => s.Message == message && s.Sender == senderType && s.Args == argsType && (s.Source == null || s.Source == sender)).ToList();
            }
            foreach (var s in targets) if (s.Subscriber.IsAlive) invoke(s.Callback);
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
            => Deliver(message, typeof(TSender), typeof(TArgs), sender, d => ((Action<TSender, TArgs>)d)(sender, args));
        public static void Send<TSender>(TSender sender, string message) where TSender : class
            => Deliver(message, typeof(TSender), null, sender, d => ((Action<TSender>)d)(sender));
        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
            => Add(subscriber, message, typeof(TSender), typeof(TArgs), callback, source);
        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
            => Add(subscriber, message, typeof(TSender), null, callback, source);
        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
        { lock (_subs) _subs.RemoveAll(s => s.Subscriber.Target == subscriber && s.Message == message && s.Sender == typeof(TSender) && s.Args == typeof(TArgs)); }
        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        { lock (_subs) _subs.RemoveAll(s => s.Subscriber.Target == subscriber && s.Message == message && s.Sender == typeof(TSender) && s.Args == null); }
    }

    public class Command : ICommand
    {
        readonly Action<object> _execute;
        readonly Func<object, bool> _canExecute;
        public Command(Action<object> execute) { _execute = execute ?? throw new ArgumentNullException(nameof(execute)); }
        public Command(Action execute) : this(o => execute()) { if (execute == null) throw new ArgumentNullException(nameof(execute)); }
        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute) { _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute)); }
        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute()) { }
        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);
        public void Execute(object parameter) => _execute(parameter);
        public event EventHandler CanExecuteChanged;
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o => execute(Cast(o))) { }
        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute(Cast(o)), o => IsValid(o) && canExecute(Cast(o))) { }
        static bool IsValid(object o) => o == null ? !typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null : o is T;
        static T Cast(object o) => o == null ? default : Values.TryConvert(o, typeof(T), out var v) ? (T)v : (T)o;
    }

    // Animations finish at once and leave the final value.
    public class Easing
    {
        readonly Func<double, double> _f;
        public Easing(Func<double, double> easingFunc) { _f = easingFunc; }
        public double Ease(double v) => _f(v);
        public static implicit operator Easing(Func<double, double> func) => new Easing(func);
        public static readonly Easing Linear = new Easing(x => x);
        public static readonly Easing SinOut = new Easing(x => Math.Sin(x * Math.PI * .5));
        public static readonly Easing SinIn = new Easing(x => 1 - Math.Cos(x * Math.PI * .5));
        public static readonly Easing SinInOut = new Easing(x => -Math.Cos(Math.PI * x) / 2 + .5);
        public static readonly Easing CubicIn = new Easing(x => x * x * x);
        public static readonly Easing CubicOut = new Easing(x => Math.Pow(x - 1, 3) + 1);
        public static readonly Easing CubicInOut = new Easing(x => x < .5 ? Math.Pow(x * 2, 3) / 2 : (Math.Pow((x - 1) * 2, 3) + 2) / 2);
        public static readonly Easing BounceOut = new Easing(x => x);
        public static readonly Easing BounceIn = new Easing(x => x);
        public static readonly Easing SpringIn = new Easing(x => x);
        public static readonly Easing SpringOut = new Easing(x => x);
    }

    public class Animation : IEnumerable<Animation>
    {
        readonly List<Animation> _children = new List<Animation>();
        readonly Action<double> _callback;
        readonly double _start, _end;
        readonly Action _finished;
        public Animation() { }
        public Animation(Action<double> callback, double start = 0, double end = 1, Easing easing = null, Action finished = null)
        { _callback = callback; _start = start; _end = end; _finished = finished; }
        public void Add(double beginAt, double finishAt, Animation animation) => _children.Add(animation);
        public Animation WithConcurrent(Animation animation, double beginAt = 0, double finishAt = 1) { _children.Add(animation); return this; }
        public Animation Insert(double beginAt, double finishAt, Animation animation) { _children.Add(animation); return this; }
        void RunToEnd() { _callback?.Invoke(_end); foreach (var c in _children) c.RunToEnd(); _finished?.Invoke(); }
        public void Commit(IAnimatable owner, string name, uint rate = 16, uint length = 250, Easing easing = null, Action<double, bool> finished = null, Func<bool> repeat = null)
        {
            RunToEnd();
            finished?.Invoke(_end, false);
        }
        public IEnumerator<Animation> GetEnumerator() => _children.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IAnimatable { void BatchBegin(); void BatchCommit(); }

    public static class AnimationExtensions
    {
        public static bool AbortAnimation(this IAnimatable self, string handle) => false;
        public static bool AnimationIsRunning(this IAnimatable self, string handle) => false;
        public static void Animate(this IAnimatable self, string name, Animation animation, uint rate = 16, uint length = 250, Easing easing = null, Action<double, bool> finished = null, Func<bool> repeat = null)
            => animation.Commit(self, name, rate, length, easing, finished, repeat);
        public static void Animate(this IAnimatable self, string name, Action<double> callback, double start, double end, uint rate = 16, uint length = 250, Easing easing = null, Action<double, bool> finished = null, Func<bool> repeat = null)
        { callback(end); finished?.Invoke(end, false); }
        public static void Animate(this IAnimatable self, string name, Action<double> callback, uint rate = 16, uint length = 250, Easing easing = null, Action<double, bool> finished = null, Func<bool> repeat = null)
        { callback(1); finished?.Invoke(1, false); }
    }

    public static class ViewExtensions
    {
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null) { view.Opacity = opacity; return Task.FromResult(true); }
        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null) { view.TranslationX = x; view.TranslationY = y; return Task.FromResult(true); }
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null) { view.Scale = scale; return Task.FromResult(true); }
        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null) { view.Rotation = rotation; return Task.FromResult(true); }
        public static Task<bool> RelRotateTo(this VisualElement view, double drotation, uint length = 250, Easing easing = null) { view.Rotation += drotation; return Task.FromResult(true); }
        public static Task<bool> RelScaleTo(this VisualElement view, double dscale, uint length = 250, Easing easing = null) { view.Scale += dscale; return Task.FromResult(true); }
        public static Task<bool> LayoutTo(this VisualElement view, Rectangle bounds, uint length = 250, Easing easing = null) { view.Layout(bounds); return Task.FromResult(true); }
        public static void CancelAnimations(VisualElement view) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public abstract class HandlerAttribute : Attribute
    {
        protected HandlerAttribute(Type handler, Type target, Type[] supportedVisuals = null) { HandlerType = handler; TargetType = target; SupportedVisuals = supportedVisuals; }
        public Type HandlerType { get; }
        public Type TargetType { get; }
        public Type[] SupportedVisuals { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportCellAttribute : HandlerAttribute { public ExportCellAttribute(Type handler, Type target) : base(handler, target) { } }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportImageSourceHandlerAttribute : HandlerAttribute { public ExportImageSourceHandlerAttribute(Type handler, Type target) : base(handler, target) { } }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportEffectAttribute : Attribute
    {
        public ExportEffectAttribute(Type effectType, string uniqueName) { EffectType = effectType; Id = uniqueName; }
        public Type EffectType { get; }
        public string Id { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResolutionGroupNameAttribute : Attribute
    {
        public ResolutionGroupNameAttribute(string name) { ShortName = name; }
        public string ShortName { get; }
    }
}
