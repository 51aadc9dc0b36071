// Stand-in for Xamarin.Forms (layouts): Layout, Layout<T>, ContentView, Frame, ScrollView, StackLayout, Grid, AbsoluteLayout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Headless;

namespace Xamarin.Forms
{
    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(Layout), false);
        public static readonly BindableProperty CascadeInputTransparentProperty = BindableProperty.Create(nameof(CascadeInputTransparent), typeof(bool), typeof(Layout), true);

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsClippedToBounds { get => (bool)GetValue(IsClippedToBoundsProperty); set => SetValue(IsClippedToBoundsProperty, value); }
        public bool CascadeInputTransparent { get => (bool)GetValue(CascadeInputTransparentProperty); set => SetValue(CascadeInputTransparentProperty, value); }

        public event EventHandler LayoutChanged;

        public void ForceLayout() { if (Width >= 0) LayoutChildrenHeadless(Width, Height); LayoutChanged?.Invoke(this, EventArgs.Empty); }
        protected virtual void LayoutChildren(double x, double y, double width, double height) { }
        protected void UpdateChildrenLayout() => ForceLayout();
        protected virtual void InvalidateLayout() => ForceLayout();
        protected virtual void OnChildMeasureInvalidated() { }
        public void RaiseChild(View view) { }
        public void LowerChild(View view) { }
        public static void LayoutChildIntoBoundingRegion(VisualElement child, Rectangle region) => child.Layout(region);
    }

    /// <summary>A child list that sets Parent on the owner's children as they come and go.</summary>
    public class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        readonly Element _owner;
        public ElementCollection(Element owner) { _owner = owner; }
        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item); _owner.AddChild(item); Relayout(); Phone.RaiseChanged();
        }
        void Relayout() { if (_owner is VisualElement ve && ve.Width >= 0) ve.LayoutChildrenHeadless(ve.Width, ve.Height); }
        protected override void RemoveItem(int index)
        {
            var item = this[index]; base.RemoveItem(index); _owner.RemoveChild(item); Phone.RaiseChanged();
        }
        protected override void SetItem(int index, T item)
        {
            var old = this[index]; base.SetItem(index, item); _owner.RemoveChild(old); _owner.AddChild(item); Relayout(); Phone.RaiseChanged();
        }
        protected override void ClearItems()
        {
            var old = this.ToList(); base.ClearItems(); foreach (var o in old) _owner.RemoveChild(o); Phone.RaiseChanged();
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout<T> : Layout where T : View
    {
        readonly ElementCollection<T> _children;
        protected Layout()
        {
            _children = CreateChildren();
            _children.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null) foreach (T c in e.NewItems) OnAdded(c);
                if (e.OldItems != null) foreach (T c in e.OldItems) OnRemoved(c);
            };
        }
        internal virtual ElementCollection<T> CreateChildren() => new ElementCollection<T>(this);
        public IList<T> Children => _children;
        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(_children);
        protected virtual void OnAdded(T view) { }
        protected virtual void OnRemoved(T view) { }
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackLayout), 6d);
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double Spacing { get => (double)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }

        internal override void LayoutChildrenHeadless(double width, double height)
        {
            if (Orientation == StackOrientation.Vertical) { base.LayoutChildrenHeadless(width, height); return; }
            var kids = Children.Where(c => c.IsVisible).ToList();
            double x = 0;
            foreach (var c in kids)
            {
                var w = c.WidthRequest >= 0 ? c.WidthRequest : width / Math.Max(1, kids.Count);
                c.Layout(new Rectangle(x, 0, w, c.HeightRequest >= 0 ? c.HeightRequest : height));
                x += w + Spacing;
            }
        }
    }

    public interface IGridList<T> : IList<T> where T : View
    {
        void Add(View view, int left, int top);
        void Add(View view, int left, int right, int top, int bottom);
        void AddHorizontal(IEnumerable<View> views);
        void AddHorizontal(View view);
        void AddVertical(IEnumerable<View> views);
        void AddVertical(View view);
    }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star);
        public RowDefinition() { }
        public RowDefinition(GridLength height) { Height = height; }
        public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);
        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) { Width = width; }
        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
    }

    public class DefinitionCollection<T> : ObservableCollection<T> where T : BindableObject { }
    public sealed class RowDefinitionCollection : DefinitionCollection<RowDefinition> { }
    public sealed class ColumnDefinitionCollection : DefinitionCollection<ColumnDefinition> { }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0, validateValue: (b, v) => (int)v >= 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0, validateValue: (b, v) => (int)v >= 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1, validateValue: (b, v) => (int)v >= 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1, validateValue: (b, v) => (int)v >= 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new ColumnDefinitionCollection());

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);
        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty);
        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);
        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty);
        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        public double RowSpacing { get => (double)GetValue(RowSpacingProperty); set => SetValue(RowSpacingProperty, value); }
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }
        public RowDefinitionCollection RowDefinitions { get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty); set => SetValue(RowDefinitionsProperty, value); }
        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty); set => SetValue(ColumnDefinitionsProperty, value); }

        internal override ElementCollection<View> CreateChildren() => new GridChildren(this);
        public new IGridList<View> Children => (IGridList<View>)base.Children;

        sealed class GridChildren : ElementCollection<View>, IGridList<View>
        {
            public GridChildren(Grid g) : base(g) { }
            public void Add(View view, int left, int top) { SetColumn(view, left); SetRow(view, top); Add(view); }
            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetColumn(view, left); SetRow(view, top); SetColumnSpan(view, Math.Max(1, right - left)); SetRowSpan(view, Math.Max(1, bottom - top)); Add(view);
            }
            public void AddHorizontal(IEnumerable<View> views) { foreach (var v in views.ToList()) AddHorizontal(v); }
            public void AddHorizontal(View view) { int c = this.Any() ? this.Max(v => GetColumn(v) + GetColumnSpan(v)) : 0; Add(view, c, 0); }
            public void AddVertical(IEnumerable<View> views) { foreach (var v in views.ToList()) AddVertical(v); }
            public void AddVertical(View view) { int r = this.Any() ? this.Max(v => GetRow(v) + GetRowSpan(v)) : 0; Add(view, 0, r); }
        }
    }

    [Flags]
    public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, SizeProportional = 12, All = -1 }

    public interface IAbsoluteList<T> : IList<T> where T : View
    {
        void Add(View view, Rectangle bounds, AbsoluteLayoutFlags flags = AbsoluteLayoutFlags.None);
        void Add(View view, Point position);
    }

    public class AbsoluteLayout : Layout<View>
    {
        public const double AutoSize = -1;
        public static readonly BindableProperty LayoutFlagsProperty = BindableProperty.CreateAttached("LayoutFlags", typeof(AbsoluteLayoutFlags), typeof(AbsoluteLayout), AbsoluteLayoutFlags.None);
        public static readonly BindableProperty LayoutBoundsProperty = BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(AbsoluteLayout), new Rectangle(0, 0, AutoSize, AutoSize));
        public static AbsoluteLayoutFlags GetLayoutFlags(BindableObject bindable) => (AbsoluteLayoutFlags)bindable.GetValue(LayoutFlagsProperty);
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) => bindable.SetValue(LayoutFlagsProperty, flags);
        public static Rectangle GetLayoutBounds(BindableObject bindable) => (Rectangle)bindable.GetValue(LayoutBoundsProperty);
        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) => bindable.SetValue(LayoutBoundsProperty, bounds);

        internal override ElementCollection<View> CreateChildren() => new AbsoluteChildren(this);
        public new IAbsoluteList<View> Children => (IAbsoluteList<View>)base.Children;

        sealed class AbsoluteChildren : ElementCollection<View>, IAbsoluteList<View>
        {
            public AbsoluteChildren(AbsoluteLayout l) : base(l) { }
            public void Add(View view, Rectangle bounds, AbsoluteLayoutFlags flags = AbsoluteLayoutFlags.None) { SetLayoutBounds(view, bounds); SetLayoutFlags(view, flags); Add(view); }
            public void Add(View view, Point position) { SetLayoutBounds(view, new Rectangle(position.X, position.Y, AutoSize, AutoSize)); Add(view); }
        }

        internal override void LayoutChildrenHeadless(double width, double height)
        {
            foreach (var c in Children)
            {
                var b = GetLayoutBounds(c); var f = GetLayoutFlags(c);
                double P(AbsoluteLayoutFlags flag, double v, double total, double req, double fallback)
                    => (f & flag) != 0 ? v * total : v >= 0 ? v : req >= 0 ? req : fallback;
                var w = P(AbsoluteLayoutFlags.WidthProportional, b.Width, width, c.WidthRequest, width);
                var h = P(AbsoluteLayoutFlags.HeightProportional, b.Height, height, c.HeightRequest, 40);
                var x = (f & AbsoluteLayoutFlags.XProportional) != 0 ? b.X * (width - w) : b.X;
                var y = (f & AbsoluteLayoutFlags.YProportional) != 0 ? b.Y * (height - h) : b.Y;
                c.Layout(new Rectangle(x, y, w, h));
            }
        }
    }

    public abstract class TemplatedView : Layout
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedView), null);
        public ControlTemplate ControlTemplate { get => (ControlTemplate)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) => { var p = (ContentView)b; if (o is View ov) p.RemoveChild(ov); if (n is View nv) p.AddChild(nv); if (p.Width >= 0) p.LayoutChildrenHeadless(p.Width, p.Height); Phone.RaiseChanged(); });
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(new Element[] { Content });
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame), Color.Default);
        public static readonly BindableProperty OutlineColorProperty = BorderColorProperty;
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);
        public Frame() { Padding = new Thickness(20); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Color OutlineColor { get => BorderColor; set => BorderColor = value; }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    public enum ScrollBarVisibility { Default, Always, Never }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y) { ScrollX = x; ScrollY = y; }
        public double ScrollX { get; }
        public double ScrollY { get; }
    }

    [ContentProperty(nameof(Content))]
    public class ScrollView : Layout
    {
        View _content;
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);
        static readonly BindablePropertyKey ScrollXPropertyKey = BindableProperty.CreateReadOnly(nameof(ScrollX), typeof(double), typeof(ScrollView), 0d);
        public static readonly BindableProperty ScrollXProperty = ScrollXPropertyKey.BindableProperty;
        static readonly BindablePropertyKey ScrollYPropertyKey = BindableProperty.CreateReadOnly(nameof(ScrollY), typeof(double), typeof(ScrollView), 0d);
        public static readonly BindableProperty ScrollYProperty = ScrollYPropertyKey.BindableProperty;
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);

        public View Content
        {
            get => _content;
            set
            {
                if (_content == value) return;
                OnPropertyChanging();
                if (_content != null) RemoveChild(_content);
                _content = value;
                if (value != null) AddChild(value);
                if (value != null && Width >= 0) LayoutChildrenHeadless(Width, Height);
                OnPropertyChanged();
                Phone.RaiseChanged();
            }
        }
        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double ScrollX => (double)GetValue(ScrollXProperty);
        public double ScrollY => (double)GetValue(ScrollYProperty);
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); set => SetValue(HorizontalScrollBarVisibilityProperty, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); set => SetValue(VerticalScrollBarVisibilityProperty, value); }
        public Size ContentSize => _content == null ? Size.Zero : new Size(_content.Width, _content.Height);
        public event EventHandler<ScrolledEventArgs> Scrolled;

        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(new Element[] { _content });

        public Task ScrollToAsync(double x, double y, bool animated)
        {
            SetValue(ScrollXPropertyKey, x); SetValue(ScrollYPropertyKey, y);
            Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
            return Task.CompletedTask;
        }

        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated)
            => ScrollToAsync(0, element is VisualElement ve ? Math.Max(0, ve.Y) : 0, animated);
    }
}
