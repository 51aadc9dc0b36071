// Stand-in for Xamarin.Forms (templates and lists): DataTemplate, ControlTemplate, cells, ListView with rows the phone can read and tap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms.Headless;

namespace Xamarin.Forms
{
    public class ElementTemplate
    {
        readonly Func<object> _loadTemplate;
        internal ElementTemplate() { }
        internal ElementTemplate(Type type) : this(() => Activator.CreateInstance(type)) { if (type == null) throw new ArgumentNullException(nameof(type)); Type = type; }
        internal ElementTemplate(Func<object> loadTemplate) { _loadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate)); }
        internal Type Type { get; }
        public object CreateContent()
        {
            if (_loadTemplate == null) throw new InvalidOperationException("LoadTemplate should not be null");
            if (this is DataTemplateSelector) throw new InvalidOperationException("Cannot call CreateContent directly on a DataTemplateSelector");
            var content = _loadTemplate();
            OnContentCreated(content);
            return content;
        }
        internal virtual void OnContentCreated(object content) { }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) : base(type) { }
        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate) { }

        public IDictionary<BindableProperty, BindingBase> Bindings { get; } = new Dictionary<BindableProperty, BindingBase>();
        public IDictionary<BindableProperty, object> Values { get; } = new Dictionary<BindableProperty, object>();

        public void SetBinding(BindableProperty property, BindingBase binding) { Values.Remove(property); Bindings[property] = binding; }
        public void SetValue(BindableProperty property, object value) { Bindings.Remove(property); Values[property] = value; }

        internal override void OnContentCreated(object content)
        {
            if (!(content is BindableObject bo)) return;
            foreach (var kv in Values) bo.SetValue(kv.Key, kv.Value);
            foreach (var kv in Bindings) bo.SetBinding(kv.Key, kv.Value);
        }

        /// <summary>Content for an item: a selector picks its template first; the item becomes the BindingContext.</summary>
        public object CreateContent(object item, BindableObject container)
        {
            var template = this is DataTemplateSelector sel ? sel.SelectTemplate(item, container) : this;
            var content = template.CreateContent();
            if (content is BindableObject b) b.BindingContext = item;
            return content;
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        readonly Dictionary<Type, DataTemplate> _cache = new Dictionary<Type, DataTemplate>();
        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var t = OnSelectTemplate(item, container);
            if (t is DataTemplateSelector) throw new NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            return t;
        }
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate() { }
        public ControlTemplate(Type type) : base(type) { }
        public ControlTemplate(Func<object> createTemplate) : base(createTemplate) { }
    }

    public abstract class Cell : Element
    {
        public const int DefaultCellHeight = 40;
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(Cell), true);
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Height { get; set; } = -1;
        public double RenderHeight => Height > 0 ? Height : DefaultCellHeight;
        public bool HasContextActions => ContextActions.Count > 0;
        public IList<MenuItem> ContextActions { get; } = new ObservableCollection<MenuItem>();
        public event EventHandler Appearing, Disappearing, Tapped, ForceUpdateSizeRequested;
        protected virtual void OnAppearing() => Appearing?.Invoke(this, EventArgs.Empty);
        protected virtual void OnDisappearing() => Disappearing?.Invoke(this, EventArgs.Empty);
        protected virtual void OnTapped() => Tapped?.Invoke(this, EventArgs.Empty);
        public void SendAppearing() => OnAppearing();
        public void SendDisappearing() => OnDisappearing();
        internal void SendTapped() => OnTapped();
        public void ForceUpdateSize() => ForceUpdateSizeRequested?.Invoke(this, EventArgs.Empty);
        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(ContextActions);
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        View _view;
        public View View
        {
            get => _view;
            set
            {
                if (_view == value) return;
                OnPropertyChanging();
                if (_view != null) RemoveChild(_view);
                _view = value;
                if (value != null) { AddChild(value); value.Layout(new Rectangle(0, 0, Page.PhoneSize.Width, RenderHeight)); }
                OnPropertyChanged();
            }
        }
        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(new Element[] { _view });
    }

    public class TextCell : Cell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty DetailColorProperty = BindableProperty.Create(nameof(DetailColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextCell), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TextCell), null);
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Detail { get => (string)GetValue(DetailProperty); set => SetValue(DetailProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color DetailColor { get => (Color)GetValue(DetailColorProperty); set => SetValue(DetailColorProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        protected override void OnTapped()
        {
            base.OnTapped();
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }

    public abstract class ItemsView<TVisual> : View where TVisual : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView<>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView<>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).ItemsReset());

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged o) o.CollectionChanged -= OnCollectionChanged;
            if (newValue is INotifyCollectionChanged n) n.CollectionChanged += OnCollectionChanged;
            ItemsReset();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) { if (e.Action == NotifyCollectionChangedAction.Reset) ItemsReset(); else ItemsChanged(); }
        internal virtual void ItemsChanged() => Phone.RaiseChanged();
        // a new source, template or a reset: every row gets a new cell (as the platform list does)
        internal virtual void ItemsReset() => ItemsChanged();
        protected abstract TVisual CreateDefault(object item);
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item) : this(group, item, -1) { }
        public ItemTappedEventArgs(object group, object item, int itemIndex) { Group = group; Item = item; ItemIndex = itemIndex; }
        public object Group { get; }
        public object Item { get; }
        public int ItemIndex { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem) : this(selectedItem, -1) { }
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex) { SelectedItem = selectedItem; SelectedItemIndex = selectedItemIndex; }
        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class ItemVisibilityEventArgs : EventArgs
    {
        public ItemVisibilityEventArgs(object item, int itemIndex) { Item = item; ItemIndex = itemIndex; }
        public object Item { get; }
        public int ItemIndex { get; }
    }

    public class ScrollToRequestedEventArgs : EventArgs
    {
        internal ScrollToRequestedEventArgs(object item, object group, ScrollToPosition position, bool animated) { Item = item; Group = group; Position = position; ShouldAnimate = animated; }
        public object Item { get; }
        public object Group { get; }
        public ScrollToPosition Position { get; }
        public bool ShouldAnimate { get; }
    }

    public enum ListViewSelectionMode { None, Single }

    /// <summary>A row as the phone sees it: the item, its group (when grouped) and the cell made from ItemTemplate.</summary>
    public sealed class ListRow
    {
        internal ListRow(object item, object group, int index, Cell cell) { Item = item; Group = group; Index = index; Cell = cell; }
        public object Item { get; }
        public object Group { get; }
        public int Index { get; }
        public Cell Cell { get; }
    }

    public class ListView : ItemsView<Cell>
    {
        readonly Dictionary<object, Cell> _cells = new Dictionary<object, Cell>(ReferenceComparer.Instance);
        List<ListRow> _rows;

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListView), null, BindingMode.OneWayToSource,
            propertyChanged: (b, o, n) => ((ListView)b).OnSelectedItemChanged(n));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(ListViewSelectionMode), typeof(ListView), ListViewSelectionMode.Single);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight), typeof(int), typeof(ListView), -1);
        public static readonly BindableProperty IsGroupingEnabledProperty = BindableProperty.Create(nameof(IsGroupingEnabled), typeof(bool), typeof(ListView), false,
            propertyChanged: (b, o, n) => ((ListView)b).ItemsChanged());
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(ListView), null);
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(ListView), false, BindingMode.TwoWay);
        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(ListView), null);
        public static readonly BindableProperty SeparatorVisibilityProperty = BindableProperty.Create(nameof(SeparatorVisibility), typeof(SeparatorVisibility), typeof(ListView), SeparatorVisibility.Default);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(ListView), Color.Default);
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).SetHeaderFooter(o, n));
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).SetHeaderFooter(o, n));
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(ListView), null);
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(ListView), null);

        public ListView() : this(ListViewCachingStrategy.RetainElement) { }
        public ListView(ListViewCachingStrategy cachingStrategy) { CachingStrategy = cachingStrategy; }

        public ListViewCachingStrategy CachingStrategy { get; set; }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ListViewSelectionMode SelectionMode { get => (ListViewSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }
        public int RowHeight { get => (int)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public bool IsGroupingEnabled { get => (bool)GetValue(IsGroupingEnabledProperty); set => SetValue(IsGroupingEnabledProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public BindingBase GroupDisplayBinding { get; set; }
        public BindingBase GroupShortNameBinding { get; set; }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public ICommand RefreshCommand { get => (ICommand)GetValue(RefreshCommandProperty); set => SetValue(RefreshCommandProperty, value); }
        public SeparatorVisibility SeparatorVisibility { get => (SeparatorVisibility)GetValue(SeparatorVisibilityProperty); set => SetValue(SeparatorVisibilityProperty, value); }
        public Color SeparatorColor { get => (Color)GetValue(SeparatorColorProperty); set => SetValue(SeparatorColorProperty, value); }
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public event EventHandler<ItemVisibilityEventArgs> ItemAppearing, ItemDisappearing;
        public event EventHandler Refreshing;
        public event EventHandler<ScrollToRequestedEventArgs> ScrollToRequested;

        void SetHeaderFooter(object o, object n)
        {
            if (o is Element oe) RemoveChild(oe);
            if (n is Element ne) AddChild(ne);
        }

        internal override void ItemsChanged() { _rows = null; base.ItemsChanged(); }
        internal override void ItemsReset() { foreach (var c in _cells.Values) c.Parent = null; _cells.Clear(); ItemsChanged(); }

        protected override Cell CreateDefault(object item)
            => new TextCell { Text = item?.ToString() };

        Cell CellFor(object item)
        {
            if (item != null && _cells.TryGetValue(item, out var c)) return c;
            var content = ItemTemplate != null ? ItemTemplate.CreateContent(item, this) : null;
            var cell = content as Cell ?? (content is View v ? new ViewCell { View = v } : CreateDefault(item));
            if (RowHeight > 0 && !HasUnevenRows) cell.Height = RowHeight;
            cell.Parent = this;
            cell.BindingContext = item;
            if (item != null) _cells[item] = cell;
            return cell;
        }

        /// <summary>Phone seam: the rows, each cell made once from ItemTemplate with its item as BindingContext (groups flattened).</summary>
        public IReadOnlyList<ListRow> Rows
        {
            get
            {
                if (_rows != null) return _rows;
                var rows = new List<ListRow>();
                var live = new HashSet<object>(ReferenceComparer.Instance);
                void Add(object item, object group)
                {
                    rows.Add(new ListRow(item, group, rows.Count, CellFor(item)));
                    if (item != null) live.Add(item);
                }
                if (ItemsSource != null)
                    foreach (var item in ItemsSource.Cast<object>().ToList())
                    {
                        if (IsGroupingEnabled && item is IEnumerable g && !(item is string)) foreach (var sub in g.Cast<object>().ToList()) Add(sub, item);
                        else Add(item, null);
                    }
                foreach (var dead in _cells.Keys.Where(k => !live.Contains(k)).ToList()) { _cells[dead].Parent = null; _cells.Remove(dead); }
                _rows = rows;
                return rows;
            }
        }

        internal override IEnumerable<Element> ChildrenInternal
            => base.ChildrenInternal.Concat(new[] { Header as Element, Footer as Element }.Where(e => e != null)).Concat(_cells.Values);

        /// <summary>Phone seam: the user taps the row of this item: selects it (ItemSelected), runs the cell's Tapped, then ItemTapped.</summary>
        public void SendItemTapped(object item)
        {
            var row = Rows.FirstOrDefault(r => ReferenceEquals(r.Item, item)) ?? Rows.FirstOrDefault(r => Equals(r.Item, item));
            if (row == null) throw new ArgumentException("The item is not in the list", nameof(item));
            if (!IsEnabled || !row.Cell.IsEnabled) return;
            if (SelectionMode != ListViewSelectionMode.None) SetValueCore(SelectedItemProperty, row.Item, Origin.Local);
            row.Cell.SendTapped();
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(row.Group, row.Item, row.Index));
        }

        /// <summary>Phone seam: pull to refresh.</summary>
        public void SendRefreshing()
        {
            if (!IsPullToRefreshEnabled || !IsEnabled) return;
            IsRefreshing = true;
            if (RefreshCommand != null && RefreshCommand.CanExecute(null)) RefreshCommand.Execute(null);
            Refreshing?.Invoke(this, EventArgs.Empty);
        }

        public void BeginRefresh() { IsRefreshing = true; if (RefreshCommand != null && RefreshCommand.CanExecute(null)) RefreshCommand.Execute(null); Refreshing?.Invoke(this, EventArgs.Empty); }
        public void EndRefresh() => IsRefreshing = false;

        void OnSelectedItemChanged(object item)
        {
            var index = item == null ? -1 : Rows.FirstOrDefault(r => Equals(r.Item, item))?.Index ?? -1;
            ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(item, index));
        }

        public void ScrollTo(object item, ScrollToPosition position, bool animated) => ScrollToRequested?.Invoke(this, new ScrollToRequestedEventArgs(item, null, position, animated));
        public void ScrollTo(object item, object group, ScrollToPosition position, bool animated) => ScrollToRequested?.Invoke(this, new ScrollToRequestedEventArgs(item, group, position, animated));

        sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
