// Stand-in for Xamarin.Forms (bindable core): BindableObject, BindableProperty, Binding and value conversion.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Headless;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        public static readonly object UnsetValue = new object();

        BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate validateValue, BindingPropertyChangedDelegate propertyChanged, BindingPropertyChangingDelegate propertyChanging,
            CoerceValueDelegate coerceValue, CreateDefaultValueDelegate defaultValueCreator, bool isReadOnly, bool isAttached)
        {
            if (propertyName == null) throw new ArgumentNullException(nameof(propertyName));
            if (returnType == null) throw new ArgumentNullException(nameof(returnType));
            PropertyName = propertyName; ReturnType = returnType; DeclaringType = declaringType;
            if (defaultValue != null && !Values.TryConvert(defaultValue, returnType, out defaultValue))
                throw new ArgumentException($"Default value did not match return type for {propertyName}");
            DefaultValue = defaultValue ?? (returnType.IsValueType ? Activator.CreateInstance(returnType) : null);
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            ValidateValue = validateValue; PropertyChanged = propertyChanged; PropertyChanging = propertyChanging;
            CoerceValue = coerceValue; DefaultValueCreator = defaultValueCreator; IsReadOnly = isReadOnly; IsAttached = isAttached;
        }

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }
        public bool IsReadOnly { get; }
        internal bool IsAttached { get; }
        internal ValidateValueDelegate ValidateValue { get; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; }
        internal BindingPropertyChangingDelegate PropertyChanging { get; }
        internal CoerceValueDelegate CoerceValue { get; }
        internal CreateDefaultValueDelegate DefaultValueCreator { get; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null,
            BindingPropertyChangingDelegate propertyChanging = null, CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, false);

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null,
            BindingPropertyChangingDelegate propertyChanging = null, CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, true);

        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null,
            BindingPropertyChangingDelegate propertyChanging = null, CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => new BindablePropertyKey(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true, false));

        public static BindablePropertyKey CreateAttachedReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null,
            BindingPropertyChangingDelegate propertyChanging = null, CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => new BindablePropertyKey(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true, true));

        public override string ToString() => $"{DeclaringType?.Name}.{PropertyName}";
    }

    public sealed class BindablePropertyKey
    {
        internal BindablePropertyKey(BindableProperty property) { BindableProperty = property; }
        public BindableProperty BindableProperty { get; }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        internal enum Origin { Default, Inherited, Style, Binding, Local }

        sealed class Slot
        {
            public object Value; public bool HasValue; public Origin Origin;
            public BindingExpression Binding;
            public object StyleValue; public bool HasStyleValue;
        }

        readonly Dictionary<BindableProperty, Slot> _slots = new Dictionary<BindableProperty, Slot>();
        internal object InheritedContext;

        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject), null,
            propertyChanged: (b, o, n) => b.BindingContextChangedCore());

        public object BindingContext { get => GetValue(BindingContextProperty); set => SetValue(BindingContextProperty, value); }

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        Slot GetSlot(BindableProperty p, bool create)
        {
            if (!_slots.TryGetValue(p, out var s) && create) _slots[p] = s = new Slot();
            return s;
        }

        public object GetValue(BindableProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            var s = GetSlot(property, false);
            if (s != null && s.HasValue) return s.Value;
            if (s != null && s.HasStyleValue) return s.StyleValue;
            if (property.DefaultValueCreator != null)
            {
                s = GetSlot(property, true);
                s.Value = property.DefaultValueCreator(this); s.HasValue = true; s.Origin = Origin.Default;
                return s.Value;
            }
            return property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (property.IsReadOnly) throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            SetValueCore(property, value, Origin.Local);
        }

        public void SetValue(BindablePropertyKey propertyKey, object value) => SetValueCore(propertyKey.BindableProperty, value, Origin.Local);

        public bool IsSet(BindableProperty property) { var s = GetSlot(property, false); return s != null && ((s.HasValue && s.Origin != Origin.Default) || s.HasStyleValue); }

        public void ClearValue(BindableProperty property)
        {
            if (property.IsReadOnly) throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            ClearValueCore(property);
        }

        public void ClearValue(BindablePropertyKey propertyKey) => ClearValueCore(propertyKey.BindableProperty);

        void ClearValueCore(BindableProperty property)
        {
            var s = GetSlot(property, false);
            if (s == null || !s.HasValue) return;
            var old = GetValue(property);
            s.HasValue = false; s.Value = null; s.Origin = Origin.Default;
            var now = GetValue(property);
            if (!Equals(old, now)) RaiseChanged(property, old, now);
        }

        internal void SetValueCore(BindableProperty property, object value, Origin origin, bool keepBindings = false)
        {
            if (value == BindableProperty.UnsetValue) { ClearValueCore(property); return; }
            if (!Values.TryConvert(value, property.ReturnType, out var converted))
            {
                if (origin == Origin.Binding) { Console.Error.WriteLine($"Binding: '{value}' can not be converted to type '{property.ReturnType}' for {property}"); return; }
                throw new ArgumentException($"Value of type {value?.GetType()} is an invalid value for {property.PropertyName} ({property.ReturnType})", nameof(value));
            }
            value = converted;
            if (property.CoerceValue != null) value = property.CoerceValue(this, value);
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));

            var s = GetSlot(property, true);
            if (origin == Origin.Style)
            {
                if (s.HasValue && s.Origin >= Origin.Style) { s.StyleValue = value; s.HasStyleValue = true; return; }
                var before = GetValue(property);
                s.StyleValue = value; s.HasStyleValue = true; s.HasValue = false;
                if (!Equals(before, value)) RaiseChanged(property, before, value);
                return;
            }
            if (origin == Origin.Inherited && s.HasValue && s.Origin > Origin.Inherited) return;
            if (origin == Origin.Local && !keepBindings && s.Binding != null && !s.Binding.Applying)
            {
                var m = s.Binding.Mode;
                if (m == BindingMode.OneWay || m == BindingMode.OneTime) RemoveBinding(property);
            }

            var old = GetValue(property);
            bool same = Equals(old, value);
            if (!same)
            {
                property.PropertyChanging?.Invoke(this, old, value);
                OnPropertyChanging(property.PropertyName);
            }
            s.Value = value; s.HasValue = true; s.Origin = origin;
            if (origin != Origin.Binding && s.Binding != null && !s.Binding.Applying) s.Binding.UpdateSource();
            if (!same)
            {
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, old, value);
            }
        }

        internal void ClearStyleValue(BindableProperty property)
        {
            var s = GetSlot(property, false);
            if (s == null || !s.HasStyleValue) return;
            var old = GetValue(property);
            s.HasStyleValue = false; s.StyleValue = null;
            var now = GetValue(property);
            if (!Equals(old, now)) RaiseChanged(property, old, now);
        }

        void RaiseChanged(BindableProperty property, object old, object now)
        {
            property.PropertyChanging?.Invoke(this, old, now);
            OnPropertyChanging(property.PropertyName);
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, now);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null) throw new ArgumentNullException(nameof(targetProperty));
            if (binding == null) throw new ArgumentNullException(nameof(binding));
            var s = GetSlot(targetProperty, true);
            s.Binding?.Unapply();
            s.Binding = new BindingExpression(this, targetProperty, binding);
            s.Binding.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            var s = GetSlot(property, false);
            if (s?.Binding == null) return;
            s.Binding.Unapply(); s.Binding = null;
        }

        public BindingBase GetBinding(BindableProperty property) => GetSlot(property, false)?.Binding?.Binding;

        protected void ApplyBindings()
        {
            foreach (var kv in _slots.ToList())
                if (kv.Value.Binding != null && kv.Key != BindingContextProperty) kv.Value.Binding.Apply();
        }

        protected void UnapplyBindings()
        {
            foreach (var s in _slots.Values) s.Binding?.Unapply();
        }

        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            bindable.InheritedContext = value;
            var s = bindable.GetSlot(BindingContextProperty, false);
            if (s?.Binding != null) { s.Binding.Apply(); return; }
            if (s != null && s.HasValue && s.Origin > Origin.Inherited) return;
            if (s != null && s.HasValue && ReferenceEquals(s.Value, value)) return;
            bindable.SetValueCore(BindingContextProperty, value, Origin.Inherited);
        }

        void BindingContextChangedCore()
        {
            ApplyBindings();
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
            => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
    }

    public class PropertyChangingEventArgs : EventArgs
    {
        public PropertyChangingEventArgs(string propertyName) { PropertyName = propertyName; }
        public virtual string PropertyName { get; }
    }
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter converter = null, string stringFormat = null)
            => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }
    }

    public enum RelativeBindingSourceMode { TemplatedParent, Self, FindAncestor, FindAncestorBindingContext }

    public sealed class RelativeBindingSource
    {
        public RelativeBindingSource(RelativeBindingSourceMode mode, Type ancestorType = null, int ancestorLevel = 1)
        { Mode = mode; AncestorType = ancestorType; AncestorLevel = ancestorLevel; }
        public RelativeBindingSourceMode Mode { get; }
        public Type AncestorType { get; }
        public int AncestorLevel { get; }
        public static RelativeBindingSource Self { get; } = new RelativeBindingSource(RelativeBindingSourceMode.Self);
        public static RelativeBindingSource TemplatedParent { get; } = new RelativeBindingSource(RelativeBindingSourceMode.TemplatedParent);
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";
        public Binding() { }
        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            Path = path; Mode = mode; Converter = converter; ConverterParameter = converterParameter; StringFormat = stringFormat; Source = source;
        }
        public string Path { get; set; } = SelfPath;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
        public string UpdateSourceEventName { get; set; }
    }

    sealed class BindingExpression
    {
        readonly BindableObject _target;
        readonly BindableProperty _property;
        readonly List<(INotifyPropertyChanged obj, PropertyChangedEventHandler h)> _listeners = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        object _leafOwner; string _leafPart; bool _applied;
        public bool Applying;

        public BindingExpression(BindableObject target, BindableProperty property, BindingBase binding)
        {
            _target = target; _property = property; Binding = binding;
            Mode = binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode;
        }

        public BindingBase Binding { get; }
        public BindingMode Mode { get; }
        Binding B => Binding as Binding;

        object ResolveSource()
        {
            var b = B;
            if (b?.Source != null)
            {
                if (b.Source is RelativeBindingSource rel) return ResolveRelative(rel);
                return b.Source;
            }
            return _property == BindableObject.BindingContextProperty ? _target.InheritedContext : _target.BindingContext;
        }

        object ResolveRelative(RelativeBindingSource rel)
        {
            if (rel.Mode == RelativeBindingSourceMode.Self) return _target;
            var e = (_target as Element)?.Parent;
            int level = rel.AncestorLevel < 1 ? 1 : rel.AncestorLevel;
            for (; e != null; e = e.Parent)
            {
                if (rel.Mode == RelativeBindingSourceMode.TemplatedParent && e is TemplatedView) return e;
                if (rel.AncestorType != null && rel.AncestorType.IsInstanceOfType(e) && --level == 0)
                    return rel.Mode == RelativeBindingSourceMode.FindAncestorBindingContext ? e.BindingContext : e;
            }
            return null;
        }

        static List<string> SplitPath(string path)
        {
            var parts = new List<string>();
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == ".") return parts;
            foreach (var raw in path.Trim().Split('.'))
            {
                var p = raw.Trim();
                if (p.Length == 0) continue;
                int i = p.IndexOf('[');
                if (i > 0) { parts.Add(p.Substring(0, i)); p = p.Substring(i); }
                while (p.StartsWith("["))
                {
                    int j = p.IndexOf(']');
                    parts.Add(p.Substring(0, j + 1)); p = p.Substring(j + 1);
                }
                if (p.Length > 0) parts.Add(p);
            }
            return parts;
        }

        static bool TryGetPart(object obj, string part, out object value, out Type type)
        {
            value = null; type = typeof(object);
            if (obj == null) return false;
            if (part.StartsWith("["))
            {
                var key = part.Substring(1, part.Length - 2).Trim();
                var ip = FindIndexer(obj.GetType(), key, out var arg);
                if (ip != null) { type = ip.PropertyType; try { value = ip.GetValue(obj, new[] { arg }); return true; } catch { return false; } }
                if (obj is IList list && int.TryParse(key, out var n)) { if (n < 0 || n >= list.Count) return false; value = list[n]; return true; }
                if (obj is IDictionary dict) { value = dict.Contains(key) ? dict[key] : null; return true; }
                return false;
            }
            var pi = GetProperty(obj.GetType(), part);
            if (pi != null && pi.CanRead && pi.GetIndexParameters().Length == 0) { type = pi.PropertyType; value = pi.GetValue(obj); return true; }
            var fi = obj.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance);
            if (fi != null) { type = fi.FieldType; value = fi.GetValue(obj); return true; }
            return false;
        }

        static PropertyInfo GetProperty(Type t, string name)
        {
            try { return t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance); }
            catch (AmbiguousMatchException) { return t.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0); }
        }

        static PropertyInfo FindIndexer(Type t, string key, out object arg)
        {
            arg = null;
            foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var ps = p.GetIndexParameters();
                if (ps.Length != 1) continue;
                if (Values.TryConvert(key, ps[0].ParameterType, out var a) && (ps[0].ParameterType != typeof(string) || !(int.TryParse(key, out _) && t.GetProperties().Any(q => q.GetIndexParameters().Length == 1 && q.GetIndexParameters()[0].ParameterType == typeof(int)))))
                { arg = a; return p; }
            }
            return null;
        }

        void Listen(object obj, string part)
        {
            if (!(obj is INotifyPropertyChanged npc)) return;
            string name = part.StartsWith("[") ? "Item" : part;
            PropertyChangedEventHandler h = (s, e) =>
            {
                var n = e.PropertyName;
                if (string.IsNullOrEmpty(n) || n == name || (name == "Item" && n.StartsWith("Item"))) OnSourceChanged();
            };
            npc.PropertyChanged += h;
            _listeners.Add((npc, h));
        }

        void OnSourceChanged()
        {
            if (!_applied) return;
            if (UiThread.IsUiThread || !UiThread.Started) Apply();
            else UiThread.Current.Post(_ => { if (_applied) Apply(); }, null);
        }

        void Unlisten()
        {
            foreach (var (obj, h) in _listeners) obj.PropertyChanged -= h;
            _listeners.Clear();
        }

        public void Unapply() { _applied = false; Unlisten(); }

        public void Apply()
        {
            Unlisten();
            _applied = true;
            var source = ResolveSource();
            var parts = SplitPath(B?.Path);
            object cur = source; bool ok = source != null || parts.Count == 0;
            _leafOwner = null; _leafPart = null;
            for (int i = 0; i < parts.Count && ok; i++)
            {
                if (Mode != BindingMode.OneTime) Listen(cur, parts[i]);
                if (i == parts.Count - 1) { _leafOwner = cur; _leafPart = parts[i]; }
                ok = TryGetPart(cur, parts[i], out cur, out _);
            }
            if (Mode == BindingMode.OneWayToSource) { if (ok) UpdateSource(); return; }
            object value;
            if (!ok) value = Binding.FallbackValue ?? _property.DefaultValue;
            else
            {
                value = cur;
                var b = B;
                if (b?.Converter != null) value = b.Converter.Convert(value, _property.ReturnType, b.ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == null && Binding.TargetNullValue != null) value = Binding.TargetNullValue;
                if (Binding.StringFormat != null && value != BindableProperty.UnsetValue)
                    try { value = string.Format(Binding.StringFormat, value); } catch (FormatException) { }
            }
            SetTarget(value);
        }

        void SetTarget(object value)
        {
            Applying = true;
            try { _target.SetValueCore(_property, value, BindableObject.Origin.Binding); }
            finally { Applying = false; }
        }

        public void UpdateSource()
        {
            if (Mode != BindingMode.TwoWay && Mode != BindingMode.OneWayToSource) return;
            if (_leafOwner == null || _leafPart == null || Applying) return;
            object value = _target.GetValue(_property);
            var b = B;
            if (_leafPart.StartsWith("["))
            {
                var key = _leafPart.Substring(1, _leafPart.Length - 2).Trim();
                var ip = FindIndexer(_leafOwner.GetType(), key, out var arg);
                if (ip == null || !ip.CanWrite) return;
                if (b?.Converter != null) value = b.Converter.ConvertBack(value, ip.PropertyType, b.ConverterParameter, CultureInfo.CurrentUICulture);
                if (Values.TryConvert(value, ip.PropertyType, out var cv)) Write(() => ip.SetValue(_leafOwner, cv, new[] { arg }));
                return;
            }
            var pi = GetProperty(_leafOwner.GetType(), _leafPart);
            if (pi == null || !pi.CanWrite || pi.SetMethod == null || !pi.SetMethod.IsPublic) return;
            if (b?.Converter != null) value = b.Converter.ConvertBack(value, pi.PropertyType, b.ConverterParameter, CultureInfo.CurrentUICulture);
            if (Values.TryConvert(value, pi.PropertyType, out var converted)) Write(() => pi.SetValue(_leafOwner, converted));
        }

        void Write(Action a)
        {
            Applying = true;
            try { a(); } finally { Applying = false; }
        }
    }

}

namespace Xamarin.Forms.Headless
{
    /// <summary>Value conversion used by bindings and SetValue.</summary>
    public static class Values
    {
        public static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (type == typeof(object)) return true;
            var under = Nullable.GetUnderlyingType(type);
            if (value == null) { result = type.IsValueType && under == null ? Activator.CreateInstance(type) : null; return true; }
            if (type.IsInstanceOfType(value)) return true;
            if (under != null) { if (TryConvert(value, under, out result)) return true; result = value; return false; }
            if (type == typeof(string)) { result = value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value.ToString(); return true; }
            try
            {
                if (type.IsEnum)
                {
                    if (value is string s) { result = Enum.Parse(type, s.Trim(), true); return true; }
                    if (value is IConvertible) { result = Enum.ToObject(type, value); return true; }
                }
                var op = FindImplicit(value.GetType(), value.GetType(), type) ?? FindImplicit(type, value.GetType(), type);
                if (op != null) { result = op.Invoke(null, new[] { value }); return true; }
                if (value is string str && type.IsPrimitive || type == typeof(decimal))
                {
                    result = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture); return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && type != typeof(DateTime) || type == typeof(DateTime) && value is string)
                {
                    result = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture); return true;
                }
                if (type == typeof(TimeSpan) && value is string ts) { result = TimeSpan.Parse(ts, CultureInfo.InvariantCulture); return true; }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) { }
            result = value;
            return false;
        }

        static MethodInfo FindImplicit(Type on, Type from, Type to)
            => on.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => (m.Name == "op_Implicit")
                && m.ReturnType == to && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
    }
}
