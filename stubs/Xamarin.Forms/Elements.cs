// Stand-in for Xamarin.Forms (element tree): Element, name scopes, VisualElement, View, resources and styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms.Headless;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
        void UnregisterName(string name);
    }

    public class NameScope : INameScope
    {
        readonly Dictionary<string, object> _names = new Dictionary<string, object>();
        public static readonly BindableProperty NameScopeProperty = BindableProperty.CreateAttached("NameScope", typeof(INameScope), typeof(NameScope), null);
        public static INameScope GetNameScope(BindableObject bindable) => (INameScope)bindable.GetValue(NameScopeProperty);
        public static void SetNameScope(BindableObject bindable, INameScope value) => bindable.SetValue(NameScopeProperty, value);

        public object FindByName(string name) => name != null && _names.TryGetValue(name, out var o) ? o : null;
        public void RegisterName(string name, object scopedElement)
        {
            if (_names.ContainsKey(name)) throw new ArgumentException($"An element with the name \"{name}\" already exists in this NameScope");
            _names[name] = scopedElement;
        }
        public void UnregisterName(string name) => _names.Remove(name);
        public IEnumerable<KeyValuePair<string, object>> Names => _names;
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public PreserveAttribute() { }
        public PreserveAttribute(bool allMembers, bool conditional) { AllMembers = allMembers; Conditional = conditional; }
        public bool AllMembers; public bool Conditional;
    }
}

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element) { Element = element; }
        public Element Element { get; }
    }

    public interface IElementController { }

    public abstract class Element : BindableObject, IElementController
    {
        Element _parent;
        readonly Dictionary<BindableProperty, string> _dynamicResources = new Dictionary<BindableProperty, string>();

        public static readonly BindableProperty AutomationIdProperty = BindableProperty.Create(nameof(AutomationId), typeof(string), typeof(Element), null);
        public static readonly BindableProperty ClassIdProperty = BindableProperty.Create(nameof(ClassId), typeof(string), typeof(Element), null);

        public string AutomationId { get => (string)GetValue(AutomationIdProperty); set => SetValue(AutomationIdProperty, value); }
        public string ClassId { get => (string)GetValue(ClassIdProperty); set => SetValue(ClassIdProperty, value); }
        public string StyleId { get; set; }
        public Guid Id { get; } = Guid.NewGuid();

        public Element Parent
        {
            get => _parent;
            set
            {
                if (_parent == value) return;
                OnPropertyChanging();
                _parent = value;
                if (value != null) SetInheritedBindingContext(this, value.BindingContext);
                OnParentSet();
                OnPropertyChanged();
            }
        }

        public Element RealParent => _parent;

        protected virtual void OnParentSet()
        {
            ParentSet?.Invoke(this, EventArgs.Empty);
            ResourcesChanged();
        }
        public event EventHandler ParentSet;

        internal virtual IEnumerable<Element> ChildrenInternal => Enumerable.Empty<Element>();
        public IReadOnlyList<Element> LogicalChildren => ChildrenInternal.Where(c => c != null).ToList().AsReadOnly();

        public IEnumerable<Element> Descendants()
        {
            foreach (var c in LogicalChildren) { yield return c; foreach (var d in c.Descendants()) yield return d; }
        }

        public event EventHandler<ElementEventArgs> ChildAdded, ChildRemoved, DescendantAdded, DescendantRemoved;

        protected virtual void OnChildAdded(Element child)
        {
            child.Parent = this;
            ChildAdded?.Invoke(this, new ElementEventArgs(child));
            for (var e = this; e != null; e = e.Parent) e.DescendantAdded?.Invoke(this, new ElementEventArgs(child));
        }

        protected virtual void OnChildRemoved(Element child)
        {
            if (child.Parent == this) child.Parent = null;
            ChildRemoved?.Invoke(this, new ElementEventArgs(child));
            for (var e = this; e != null; e = e.Parent) e.DescendantRemoved?.Invoke(this, new ElementEventArgs(child));
        }

        internal void AddChild(Element child) { if (child != null) OnChildAdded(child); }
        internal void RemoveChild(Element child) { if (child != null) OnChildRemoved(child); }

        protected override void OnBindingContextChanged()
        {
            foreach (var child in LogicalChildren) SetInheritedBindingContext(child, BindingContext);
            base.OnBindingContextChanged();
        }

        /// <summary>Phone seam: a value the user gave through the control (typing, picking, checking...). Unlike SetValue it
        /// keeps OneWay bindings, and pushes TwoWay ones back to the source.</summary>
        public void SetValueFromRenderer(BindableProperty property, object value) => SetValueCore(property, value, Origin.Local, keepBindings: true);

        /// <summary>Looks the name up in the nearest name scope up the tree (set by the XAML loader on each XAML root).</summary>
        public object FindByName(string name)
        {
            for (Element e = this; e != null; e = e.Parent)
            {
                var scope = NameScope.GetNameScope(e);
                if (scope != null) return scope.FindByName(name);
            }
            return null;
        }

        public IList<Effect> Effects { get; } = new EffectCollection();
        sealed class EffectCollection : Collection<Effect> { }

        // resources
        internal virtual ResourceDictionary OwnResources => null;

        public bool TryGetResource(string key, out object value)
        {
            for (Element e = this; e != null; e = e.Parent)
            {
                var rd = e.OwnResources;
                if (rd != null && rd.TryGetValue(key, out value)) return true;
            }
            var app = Application.Current;
            if (app != null && !IsInTree(app) && app.Resources.TryGetValue(key, out value)) return true;
            value = null;
            return false;
        }

        bool IsInTree(Element root) { for (Element e = this; e != null; e = e.Parent) if (e == root) return true; return false; }

        /// <summary>{DynamicResource key}: resolved now and again whenever the tree or its resources change.</summary>
        public void SetDynamicResource(BindableProperty property, string key)
        {
            _dynamicResources[property] = key;
            if (TryGetResource(key, out var v)) SetValueCore(property, v, Origin.Local);
        }

        public void RemoveDynamicResource(BindableProperty property) => _dynamicResources.Remove(property);

        internal void ResourcesChanged()
        {
            foreach (var kv in _dynamicResources.ToList())
                if (TryGetResource(kv.Value, out var v)) SetValueCore(kv.Key, v, Origin.Local);
            OnResourcesChanged();
            foreach (var c in LogicalChildren) c.ResourcesChanged();
        }

        internal virtual void OnResourcesChanged() { }

        public override string ToString() => GetType().Name + (StyleId != null ? "#" + StyleId : "");
    }

    public abstract class NavigableElement : Element
    {
        public static readonly BindableProperty NavigationProperty = BindableProperty.Create(nameof(Navigation), typeof(INavigation), typeof(NavigableElement), null);
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(NavigableElement), null,
            propertyChanged: (b, o, n) => ((NavigableElement)b).StyleChanged((Style)o, (Style)n));

        public INavigation Navigation
        {
            get
            {
                var n = (INavigation)GetValue(NavigationProperty);
                if (n != null) return n;
                for (var e = Parent; e != null; e = e.Parent) if (e is NavigableElement ne) return ne.Navigation;
                return NavigationProxy.ForElement(this);
            }
            internal set => SetValue(NavigationProperty, value);
        }

        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }

        public IList<string> StyleClass { get; set; } = new List<string>();

        Style _implicitStyle;

        void StyleChanged(Style oldStyle, Style newStyle)
        {
            (oldStyle ?? _implicitStyle)?.Unapply(this);
            (newStyle ?? _implicitStyle)?.Apply(this);
        }

        internal override void OnResourcesChanged()
        {
            base.OnResourcesChanged();
            Style found = null;
            for (var t = GetType(); t != null && t != typeof(BindableObject); t = t.BaseType)
                if (TryGetResource(t.FullName, out var o) && o is Style s && (t == GetType() || s.ApplyToDerivedTypes)) { found = s; break; }
            if (found == _implicitStyle) return;
            if (Style == null) _implicitStyle?.Unapply(this);
            _implicitStyle = found;
            if (Style == null) found?.Apply(this);
        }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused) { VisualElement = visualElement; IsFocused = isFocused; }
        public bool IsFocused { get; }
        public VisualElement VisualElement { get; }
    }

    public enum FlowDirection { MatchParent, LeftToRight, RightToLeft }

    public class VisualElement : NavigableElement, IAnimatable
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true,
            coerceValue: (b, v) => { var ve = (VisualElement)b; ve._isEnabledRequested = (bool)v; return (bool)v && ve.IsEnabledCore; });
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d,
            coerceValue: (b, v) => Math.Min(1, Math.Max(0, (double)v)));
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty ScaleXProperty = BindableProperty.Create(nameof(ScaleX), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty ScaleYProperty = BindableProperty.Create(nameof(ScaleY), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty RotationXProperty = BindableProperty.Create(nameof(RotationX), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty RotationYProperty = BindableProperty.Create(nameof(RotationY), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty AnchorXProperty = BindableProperty.Create(nameof(AnchorX), typeof(double), typeof(VisualElement), .5d);
        public static readonly BindableProperty AnchorYProperty = BindableProperty.Create(nameof(AnchorY), typeof(double), typeof(VisualElement), .5d);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty FlowDirectionProperty = BindableProperty.Create(nameof(FlowDirection), typeof(FlowDirection), typeof(VisualElement), FlowDirection.MatchParent);
        public static readonly BindableProperty TabIndexProperty = BindableProperty.Create(nameof(TabIndex), typeof(int), typeof(VisualElement), 0);
        public static readonly BindableProperty IsTabStopProperty = BindableProperty.Create(nameof(IsTabStop), typeof(bool), typeof(VisualElement), true);
        static readonly BindablePropertyKey IsFocusedPropertyKey = BindableProperty.CreateReadOnly(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty IsFocusedProperty = IsFocusedPropertyKey.BindableProperty;
        static readonly BindablePropertyKey XPropertyKey = BindableProperty.CreateReadOnly(nameof(X), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty XProperty = XPropertyKey.BindableProperty;
        static readonly BindablePropertyKey YPropertyKey = BindableProperty.CreateReadOnly(nameof(Y), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty YProperty = YPropertyKey.BindableProperty;
        static readonly BindablePropertyKey WidthPropertyKey = BindableProperty.CreateReadOnly(nameof(Width), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthProperty = WidthPropertyKey.BindableProperty;
        static readonly BindablePropertyKey HeightPropertyKey = BindableProperty.CreateReadOnly(nameof(Height), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightProperty = HeightPropertyKey.BindableProperty;

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double MinimumWidthRequest { get => (double)GetValue(MinimumWidthRequestProperty); set => SetValue(MinimumWidthRequestProperty, value); }
        public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty); set => SetValue(MinimumHeightRequestProperty, value); }
        public double TranslationX { get => (double)GetValue(TranslationXProperty); set => SetValue(TranslationXProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty); set => SetValue(TranslationYProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
        public double ScaleX { get => (double)GetValue(ScaleXProperty); set => SetValue(ScaleXProperty, value); }
        public double ScaleY { get => (double)GetValue(ScaleYProperty); set => SetValue(ScaleYProperty, value); }
        public double Rotation { get => (double)GetValue(RotationProperty); set => SetValue(RotationProperty, value); }
        public double RotationX { get => (double)GetValue(RotationXProperty); set => SetValue(RotationXProperty, value); }
        public double RotationY { get => (double)GetValue(RotationYProperty); set => SetValue(RotationYProperty, value); }
        public double AnchorX { get => (double)GetValue(AnchorXProperty); set => SetValue(AnchorXProperty, value); }
        public double AnchorY { get => (double)GetValue(AnchorYProperty); set => SetValue(AnchorYProperty, value); }
        public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty); set => SetValue(InputTransparentProperty, value); }
        public FlowDirection FlowDirection { get => (FlowDirection)GetValue(FlowDirectionProperty); set => SetValue(FlowDirectionProperty, value); }
        public int TabIndex { get => (int)GetValue(TabIndexProperty); set => SetValue(TabIndexProperty, value); }
        public bool IsTabStop { get => (bool)GetValue(IsTabStopProperty); set => SetValue(IsTabStopProperty, value); }
        public bool IsFocused => (bool)GetValue(IsFocusedProperty);

        bool _isEnabledRequested = true;
        /// <summary>False forces IsEnabled false (a Button whose command cannot execute); call RefreshIsEnabled when it changes.</summary>
        internal virtual bool IsEnabledCore => true;
        internal void RefreshIsEnabled() { if (IsEnabled != (_isEnabledRequested && IsEnabledCore)) SetValueCore(IsEnabledProperty, _isEnabledRequested, Origin.Local, keepBindings: true); }
        public double X => (double)GetValue(XProperty);
        public double Y => (double)GetValue(YProperty);
        public double Width => (double)GetValue(WidthProperty);
        public double Height => (double)GetValue(HeightProperty);
        public Rectangle Bounds => new Rectangle(X, Y, Width, Height);

        ResourceDictionary _resources;
        public ResourceDictionary Resources
        {
            get { if (_resources == null) { _resources = new ResourceDictionary(); _resources.ValuesChanged += (s, e) => ResourcesChanged(); } return _resources; }
            set { _resources = value; if (value != null) value.ValuesChanged += (s, e) => ResourcesChanged(); ResourcesChanged(); }
        }
        internal override ResourceDictionary OwnResources => _resources;

        public IList<Behavior> Behaviors { get; }

        public VisualElement()
        {
            var behaviors = new ObservableCollection<Behavior>();
            behaviors.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (Behavior b in e.OldItems) b.DetachFrom(this);
                if (e.NewItems != null) foreach (Behavior b in e.NewItems) b.AttachTo(this);
            };
            Behaviors = behaviors;
        }

        public event EventHandler<FocusEventArgs> Focused, Unfocused;
        public event EventHandler SizeChanged, ChildrenReordered, MeasureInvalidated;

        /// <summary>Gives focus (the phone's "type" does this before typing). Returns false when hidden, disabled or not on a shown page
        /// (as on a phone: a view not yet on the screen, e.g. of a page still being built, does not take the focus).</summary>
        public bool Focus()
        {
            if (IsFocused) return true;
            var page = this.FindPage();
            if (!IsEnabled || !IsVisible || page == null || !page.HasAppeared) return false;
            if (page != null && page.FocusedElement != null && page.FocusedElement != this) page.FocusedElement.Unfocus();
            if (page != null) page.FocusedElement = this;
            SetValue(IsFocusedPropertyKey, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (!IsFocused) return;
            var page = this.FindPage();
            if (page != null && page.FocusedElement == this) page.FocusedElement = null;
            SetValue(IsFocusedPropertyKey, false);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        /// <summary>Sets the element's frame; raises SizeChanged/OnSizeAllocated when the size differs.</summary>
        public void Layout(Rectangle bounds)
        {
            bool sizeChanged = bounds.Width != Width || bounds.Height != Height;
            SetValue(XPropertyKey, bounds.X); SetValue(YPropertyKey, bounds.Y);
            SetValue(WidthPropertyKey, bounds.Width); SetValue(HeightPropertyKey, bounds.Height);
            if (sizeChanged) { SizeAllocated(bounds.Width, bounds.Height); SizeChanged?.Invoke(this, EventArgs.Empty); }
        }

        protected void SizeAllocated(double width, double height) => OnSizeAllocated(width, height);

        protected virtual void OnSizeAllocated(double width, double height) => LayoutChildrenHeadless(width, height);

        /// <summary>Headless layout: each child gets the parent's width (or its WidthRequest) and its HeightRequest (or a line's height).</summary>
        internal virtual void LayoutChildrenHeadless(double width, double height)
        {
            double y = 0;
            foreach (var child in LogicalChildren.OfType<VisualElement>())
            {
                var w = child.WidthRequest >= 0 ? child.WidthRequest : width;
                var h = child.HeightRequest >= 0 ? child.HeightRequest : (child is Layout || child is ScrollView || child is ListView ? height : 40);
                child.Layout(new Rectangle(0, y, w, h));
                y += h;
            }
        }

        public virtual SizeRequest Measure(double widthConstraint, double heightConstraint, MeasureFlags flags = MeasureFlags.None)
            => new SizeRequest(new Size(WidthRequest >= 0 ? WidthRequest : Math.Min(widthConstraint, 411), HeightRequest >= 0 ? HeightRequest : 40));

        protected virtual SizeRequest OnMeasure(double widthConstraint, double heightConstraint) => Measure(widthConstraint, heightConstraint);

        protected virtual void InvalidateMeasure() => MeasureInvalidated?.Invoke(this, EventArgs.Empty);
        protected virtual void OnChildrenReordered() => ChildrenReordered?.Invoke(this, EventArgs.Empty);

        public void BatchBegin() { }
        public void BatchCommit() { }
    }

    public enum MeasureFlags { None, IncludeMargins }

    public struct SizeRequest
    {
        public SizeRequest(Size request, Size minimum) { Request = request; Minimum = minimum; }
        public SizeRequest(Size request) { Request = request; Minimum = request; }
        public Size Request { get; set; }
        public Size Minimum { get; set; }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));

        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }

        public IList<IGestureRecognizer> GestureRecognizers { get; }

        public View()
        {
            var gr = new ObservableCollection<IGestureRecognizer>();
            gr.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (var g in e.OldItems.OfType<Element>()) g.Parent = null;
                if (e.NewItems != null) foreach (var g in e.NewItems.OfType<Element>()) g.Parent = this;
            };
            GestureRecognizers = gr;
        }

        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(GestureRecognizers.OfType<Element>());

        /// <summary>Phone seam: a single tap on this view (runs each TapGestureRecognizer with 1 tap). False when none.</summary>
        public bool SendTapped()
        {
            bool any = false;
            foreach (var g in GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                if (g.NumberOfTapsRequired <= 1) { g.SendTapped(this); any = true; }
            return any;
        }
    }

    public sealed class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> _inner = new Dictionary<string, object>();
        readonly ObservableCollection<ResourceDictionary> _merged = new ObservableCollection<ResourceDictionary>();
        Type _mergedWith; Uri _source;

        public ResourceDictionary()
        {
            _merged.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null) foreach (ResourceDictionary rd in e.NewItems) rd.ValuesChanged += (a, b) => OnValuesChanged();
                OnValuesChanged();
            };
        }

        internal event EventHandler ValuesChanged;
        void OnValuesChanged() => ValuesChanged?.Invoke(this, EventArgs.Empty);

        public ICollection<ResourceDictionary> MergedDictionaries => _merged;

        public Type MergedWith
        {
            get => _mergedWith;
            set { _mergedWith = value; if (value != null) MergedDictionaries.Add((ResourceDictionary)Activator.CreateInstance(value)); }
        }

        /// <summary>Set by the XAML loader; the loader fills the dictionary.</summary>
        public Uri Source { get => _source; set => _source = value; }

        public void Add(string key, object value) { _inner[key] = value; OnValuesChanged(); }
        public void Add(Style implicitStyle) => Add(implicitStyle.TargetType.FullName, implicitStyle);
        public void Add(ResourceDictionary mergedResourceDictionary) => MergedDictionaries.Add(mergedResourceDictionary);
        public bool ContainsKey(string key) => TryGetValue(key, out _);
        public bool Remove(string key) { var r = _inner.Remove(key); OnValuesChanged(); return r; }

        public bool TryGetValue(string key, out object value)
        {
            if (key != null && _inner.TryGetValue(key, out value)) return true;
            foreach (var rd in _merged.Reverse()) if (rd.TryGetValue(key, out value)) return true;
            value = null;
            return false;
        }

        public object this[string index]
        {
            get
            {
                if (TryGetValue(index, out var v)) return v;
                throw new KeyNotFoundException($"The resource '{index}' is not present in the dictionary.");
            }
            set { _inner[index] = value; OnValuesChanged(); }
        }

        public ICollection<string> Keys => _inner.Keys;
        public ICollection<object> Values => _inner.Values;
        public int Count => _inner.Count;
        public bool IsReadOnly => false;
        public void Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        public void Clear() { _inner.Clear(); OnValuesChanged(); }
        public bool Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);
        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);
        public bool Remove(KeyValuePair<string, object> item) => Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
        public string TargetName { get; set; }

        internal void Apply(BindableObject target, bool fromStyle)
        {
            if (Property == null) return;
            var t = target;
            if (TargetName != null && target is Element e) t = e.FindByName(TargetName) as BindableObject ?? target;
            if (Value is BindingBase b) { t.SetBinding(Property, b); return; }
            if (Value is DynamicResourceReference dr && t is Element el) { el.SetDynamicResource(Property, dr.Key); return; }
            t.SetValueCore(Property, Value, fromStyle ? BindableObject.Origin.Style : BindableObject.Origin.Local);
        }

        internal void Unapply(BindableObject target, bool fromStyle)
        {
            if (Property == null) return;
            var t = target;
            if (TargetName != null && target is Element e) t = e.FindByName(TargetName) as BindableObject ?? target;
            if (Value is BindingBase) { t.RemoveBinding(Property); return; }
            if (fromStyle) t.ClearStyleValue(Property); else t.ClearValue(Property);
        }
    }

    /// <summary>What a Setter.Value holds for {DynamicResource key} (the XAML loader creates it).</summary>
    public sealed class DynamicResourceReference
    {
        public DynamicResourceReference(string key) { Key = key; }
        public string Key { get; }
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        readonly List<WeakReference<BindableObject>> _targets = new List<WeakReference<BindableObject>>();
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; }
        public Style BasedOn { get; set; }
        public string BaseResourceKey { get; set; }
        public bool ApplyToDerivedTypes { get; set; }
        public bool CanCascade { get; set; }
        public string Class { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public IList<Behavior> Behaviors { get; } = new List<Behavior>();

        Style EffectiveBase(BindableObject target)
        {
            if (BasedOn != null) return BasedOn;
            if (BaseResourceKey != null && target is Element e && e.TryGetResource(BaseResourceKey, out var o)) return o as Style;
            return null;
        }

        internal void Apply(BindableObject target)
        {
            EffectiveBase(target)?.Apply(target);
            foreach (var s in Setters) s.Apply(target, true);
            if (target is VisualElement ve) foreach (var b in Behaviors) ve.Behaviors.Add(b);
        }

        internal void Unapply(BindableObject target)
        {
            foreach (var s in Setters) s.Unapply(target, true);
            if (target is VisualElement ve) foreach (var b in Behaviors) ve.Behaviors.Remove(b);
            EffectiveBase(target)?.Unapply(target);
        }
    }
}
