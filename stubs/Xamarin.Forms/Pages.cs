// Stand-in for Xamarin.Forms (pages): Page, ContentPage, Application, navigation, NavigationPage, MasterDetailPage, TabbedPage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Headless;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        /// <summary>The size every shown page is laid out to (a 411x823 dp phone).</summary>
        public static readonly Size PhoneSize = new Size(411, 823);

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty IconProperty = IconImageSourceProperty;
        public static readonly BindableProperty BackgroundImageProperty = BindableProperty.Create(nameof(BackgroundImage), typeof(string), typeof(Page), null);
        public static readonly BindableProperty BackgroundImageSourceProperty = BindableProperty.Create(nameof(BackgroundImageSource), typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public FileImageSource Icon { get => GetValue(IconImageSourceProperty) as FileImageSource; set => SetValue(IconImageSourceProperty, value); }
        public string BackgroundImage { get => (string)GetValue(BackgroundImageProperty); set => SetValue(BackgroundImageProperty, value); }
        public ImageSource BackgroundImageSource { get => (ImageSource)GetValue(BackgroundImageSourceProperty); set => SetValue(BackgroundImageSourceProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }

        public IList<ToolbarItem> ToolbarItems { get; }

        public Page()
        {
            var items = new ObservableCollection<ToolbarItem>();
            items.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null) foreach (ToolbarItem t in e.NewItems) t.Parent = this;
                if (e.OldItems != null) foreach (ToolbarItem t in e.OldItems) if (t.Parent == this) t.Parent = null;
            };
            ToolbarItems = items;
        }

        internal VisualElement FocusedElement;
        bool _hasAppeared;
        public bool HasAppeared => _hasAppeared;

        public event EventHandler Appearing, Disappearing, LayoutChanged;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        protected virtual bool OnBackButtonPressed() => false;

        internal virtual IEnumerable<Page> ShownChildren => Enumerable.Empty<Page>();

        /// <summary>Shows the page: OnAppearing, Appearing, then the shown child pages; lays it out to the phone size once.</summary>
        public void SendAppearing()
        {
            if (_hasAppeared) return;
            _hasAppeared = true;
            if (Width < 0) Layout(new Rectangle(0, 0, PhoneSize.Width, PhoneSize.Height));
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageAppearing(this);
            foreach (var child in ShownChildren.ToList()) child.SendAppearing();
            Phone.RaiseChanged();
        }

        public void SendDisappearing()
        {
            if (!_hasAppeared) return;
            foreach (var child in ShownChildren.ToList()) child.SendDisappearing();
            _hasAppeared = false;
            FocusedElement?.Unfocus();
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageDisappearing(this);
        }

        /// <summary>The phone's back key on this page: runs OnBackButtonPressed; when that returns false the page is popped
        /// (popup, modal or navigation stack). Returns false when nothing handled it (the activity would close).</summary>
        public bool SendBackButtonPressed()
        {
            if (OnBackButtonPressed()) return true;
            if (Phone.Popups.Contains(this)) { Phone.Popups.Remove(this); SendDisappearing(); return true; }
            var app = Application.Current;
            if (app != null && app.ModalStackInternal.LastOrDefault() == this) { _ = app.PopModal(); return true; }
            if (Parent is NavigationPage np && np.CurrentPage == this && np.StackDepth > 1) { _ = np.PopAsync(); return true; }
            return false;
        }

        internal override void LayoutChildrenHeadless(double width, double height)
        {
            var p = Padding;
            foreach (var child in LogicalChildren.OfType<VisualElement>())
                child.Layout(new Rectangle(p.Left, p.Top, Math.Max(0, width - p.HorizontalThickness), Math.Max(0, height - p.VerticalThickness)));
            LayoutChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void LayoutChildren(double x, double y, double width, double height) { }
        public void ForceLayout() { }

        public Task DisplayAlert(string title, string message, string cancel)
            => Phone.ShowDialog("alert", title, message, new[] { cancel }).Result;

        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var r = await Phone.ShowDialog("alert", title, message, new[] { accept, cancel }).Result;
            return accept != null && r == accept;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            var all = (buttons ?? new string[0]).Concat(new[] { destruction, cancel }).Where(b => b != null);
            return Phone.ShowDialog("actionsheet", title, null, all).Result;
        }

        public async Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel",
            string placeholder = null, int maxLength = -1, Keyboard keyboard = default, string initialValue = "")
        {
            var d = Phone.ShowDialog("prompt", title, message, new[] { accept, cancel }, new[] { "text" });
            d.Fields["text"] = initialValue;
            var r = await d.Result;
            if (r == null || r == cancel) return null;
            if (r == accept) r = d.Fields["text"] ?? "";
            return maxLength >= 0 && r.Length > maxLength ? r.Substring(0, maxLength) : r;
        }

        public IPlatformElementConfiguration<T, Page> On<T>() where T : IConfigPlatform => new PlatformElementConfiguration<T, Page>(this);

        /// <summary>The page the phone shows for this one: top of a navigation stack, the detail (master while presented), the current tab.</summary>
        public static Page Visible(Page page)
        {
            switch (page)
            {
                case NavigationPage np: return np.CurrentPage == null ? np : Visible(np.CurrentPage);
                case MasterDetailPage md: return md.IsPresented && md.Master != null ? md.Master : md.Detail == null ? md : Visible(md.Detail);
                case TabbedPage tp: return tp.CurrentPage == null ? tp : Visible(tp.CurrentPage);
                case CarouselPage cp: return cp.CurrentPage == null ? cp : Visible(cp.CurrentPage);
                default: return page;
            }
        }
    }

    public abstract class TemplatedPage : Page
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedPage), null);
        public ControlTemplate ControlTemplate { get => (ControlTemplate)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) => { var p = (ContentPage)b; if (o is View ov) p.RemoveChild(ov); if (n is View nv) p.AddChild(nv); if (p.Width >= 0) p.LayoutChildrenHeadless(p.Width, p.Height); Phone.RaiseChanged(); });
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(new Element[] { Content }).Concat(ToolbarItems);
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        void InsertPageBefore(Page page, Page before);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        void RemovePage(Page page);
    }

    /// <summary>page.Navigation: stack operations go to the nearest NavigationPage up the tree, modal ones to the application.</summary>
    sealed class NavigationProxy : INavigation
    {
        readonly Element _owner;
        NavigationProxy(Element owner) { _owner = owner; }
        internal static INavigation ForElement(Element e) => new NavigationProxy(e);

        NavigationPage Nav(string op)
        {
            for (var e = _owner; e != null; e = e.Parent) if (e is NavigationPage np) return np;
            throw new InvalidOperationException($"{op} is not supported globally on Android, please use a NavigationPage.");
        }

        NavigationPage NavOrNull() { for (var e = _owner; e != null; e = e.Parent) if (e is NavigationPage np) return np; return null; }

        public IReadOnlyList<Page> NavigationStack => NavOrNull()?.Stack.ToList().AsReadOnly() ?? new List<Page>().AsReadOnly();
        public IReadOnlyList<Page> ModalStack => (Application.Current?.ModalStackInternal.ToList() ?? new List<Page>()).AsReadOnly();
        public void InsertPageBefore(Page page, Page before) => Nav("InsertPageBefore").InsertPageBefore(page, before);
        public Task<Page> PopAsync() => Nav("PopAsync").PopAsync();
        public Task<Page> PopAsync(bool animated) => Nav("PopAsync").PopAsync(animated);
        public Task<Page> PopModalAsync() => App.PopModal();
        public Task<Page> PopModalAsync(bool animated) => App.PopModal();
        public Task PopToRootAsync() => Nav("PopToRootAsync").PopToRootAsync();
        public Task PopToRootAsync(bool animated) => Nav("PopToRootAsync").PopToRootAsync(animated);
        public Task PushAsync(Page page) => Nav("PushAsync").PushAsync(page);
        public Task PushAsync(Page page, bool animated) => Nav("PushAsync").PushAsync(page, animated);
        public Task PushModalAsync(Page page) => App.PushModal(page);
        public Task PushModalAsync(Page page, bool animated) => App.PushModal(page);
        public void RemovePage(Page page) => Nav("RemovePage").RemovePage(page);
        static Application App => Application.Current ?? throw new InvalidOperationException("No Application");
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page) { Page = page; }
        public Page Page { get; }
    }

    public class NavigationPage : Page
    {
        readonly List<Page> _stack = new List<Page>();

        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(NavigationPage), null);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage), null,
            propertyChanged: (b, o, n) => { if (b is Element e && n is View v) v.Parent = e; });
        public static readonly BindableProperty TitleIconImageSourceProperty = BindableProperty.CreateAttached("TitleIconImageSource", typeof(ImageSource), typeof(NavigationPage), null);
        public static readonly BindableProperty IconColorProperty = BindableProperty.CreateAttached("IconColor", typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), Color.Default);
        static readonly BindablePropertyKey CurrentPagePropertyKey = BindableProperty.CreateReadOnly(nameof(CurrentPage), typeof(Page), typeof(NavigationPage), null);
        public static readonly BindableProperty CurrentPageProperty = CurrentPagePropertyKey.BindableProperty;
        static readonly BindablePropertyKey RootPagePropertyKey = BindableProperty.CreateReadOnly(nameof(RootPage), typeof(Page), typeof(NavigationPage), null);
        public static readonly BindableProperty RootPageProperty = RootPagePropertyKey.BindableProperty;

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);
        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);
        public static string GetBackButtonTitle(BindableObject page) => (string)page.GetValue(BackButtonTitleProperty);
        public static void SetBackButtonTitle(BindableObject page, string value) => page.SetValue(BackButtonTitleProperty, value);
        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject bindable, View value) => bindable.SetValue(TitleViewProperty, value);
        public static ImageSource GetTitleIconImageSource(BindableObject bindable) => (ImageSource)bindable.GetValue(TitleIconImageSourceProperty);
        public static void SetTitleIconImageSource(BindableObject bindable, ImageSource value) => bindable.SetValue(TitleIconImageSourceProperty, value);
        public static Color GetIconColor(BindableObject bindable) => (Color)bindable.GetValue(IconColorProperty);
        public static void SetIconColor(BindableObject bindable, Color value) => bindable.SetValue(IconColorProperty, value);

        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Page CurrentPage => (Page)GetValue(CurrentPageProperty);
        public Page RootPage => (Page)GetValue(RootPagePropertyKey.BindableProperty);
        public int StackDepth => _stack.Count;
        internal IReadOnlyList<Page> Stack => _stack;

        public event EventHandler<NavigationEventArgs> Pushed, Popped, PoppedToRoot;

        public NavigationPage() { Navigation = new NavigationProxyFor(this); }
        public NavigationPage(Page root) : this() { PushCore(root); }

        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(_stack);
        internal override IEnumerable<Page> ShownChildren => CurrentPage == null ? Enumerable.Empty<Page>() : new[] { CurrentPage };

        internal override void LayoutChildrenHeadless(double width, double height)
        {
            CurrentPage?.Layout(new Rectangle(0, 0, width, height));
        }

        void SetCurrent()
        {
            SetValue(CurrentPagePropertyKey, _stack.LastOrDefault());
            SetValue(RootPagePropertyKey, _stack.FirstOrDefault());
        }

        void PushCore(Page page)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            if (_stack.Contains(page)) throw new InvalidOperationException("Page must not already have a parent.");
            _stack.Add(page);
            AddChild(page);
            SetCurrent();
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            var old = CurrentPage;
            PushCore(page);
            if (HasAppeared) { old?.SendDisappearing(); page.SendAppearing(); }
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            Phone.RaiseChanged();
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated)
        {
            if (_stack.Count <= 1) return Task.FromResult<Page>(null);
            var page = _stack[_stack.Count - 1];
            if (HasAppeared) page.SendDisappearing();
            _stack.RemoveAt(_stack.Count - 1);
            SetCurrent();
            RemoveChild(page);
            if (HasAppeared) CurrentPage.SendAppearing();
            Popped?.Invoke(this, new NavigationEventArgs(page));
            Phone.RaiseChanged();
            return Task.FromResult(page);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated)
        {
            if (_stack.Count <= 1) return Task.CompletedTask;
            var top = CurrentPage;
            if (HasAppeared) top.SendDisappearing();
            var removed = _stack.Skip(1).ToList();
            _stack.RemoveRange(1, _stack.Count - 1);
            SetCurrent();
            foreach (var p in removed) RemoveChild(p);
            if (HasAppeared) CurrentPage.SendAppearing();
            PoppedToRoot?.Invoke(this, new NavigationEventArgs(top));
            Phone.RaiseChanged();
            return Task.CompletedTask;
        }

        public void InsertPageBefore(Page page, Page before)
        {
            int i = _stack.IndexOf(before);
            if (i < 0) throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            if (_stack.Contains(page)) throw new ArgumentException("Cannot insert page which is already in the navigation stack");
            _stack.Insert(i, page);
            AddChild(page);
            SetCurrent();
            Phone.RaiseChanged();
        }

        public void RemovePage(Page page)
        {
            if (page == CurrentPage) { _ = PopAsync(); return; }
            if (!_stack.Contains(page)) throw new ArgumentException("Page to remove must be contained on this Navigation Page");
            if (_stack.Count == 1) throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            _stack.Remove(page);
            RemoveChild(page);
            SetCurrent();
            Phone.RaiseChanged();
        }

        protected override bool OnBackButtonPressed()
        {
            // as Forms does: a stack above its root takes the key even when the page popped itself and answered false
            var depth = StackDepth;
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed()) return true;
            return depth > 1;
        }

        sealed class NavigationProxyFor : INavigation
        {
            readonly NavigationPage _p;
            public NavigationProxyFor(NavigationPage p) { _p = p; }
            public IReadOnlyList<Page> NavigationStack => _p._stack.ToList().AsReadOnly();
            public IReadOnlyList<Page> ModalStack => (Application.Current?.ModalStackInternal.ToList() ?? new List<Page>()).AsReadOnly();
            public void InsertPageBefore(Page page, Page before) => _p.InsertPageBefore(page, before);
            public Task<Page> PopAsync() => _p.PopAsync();
            public Task<Page> PopAsync(bool animated) => _p.PopAsync(animated);
            public Task<Page> PopModalAsync() => Application.Current.PopModal();
            public Task<Page> PopModalAsync(bool animated) => Application.Current.PopModal();
            public Task PopToRootAsync() => _p.PopToRootAsync();
            public Task PopToRootAsync(bool animated) => _p.PopToRootAsync(animated);
            public Task PushAsync(Page page) => _p.PushAsync(page);
            public Task PushAsync(Page page, bool animated) => _p.PushAsync(page, animated);
            public Task PushModalAsync(Page page) => Application.Current.PushModal(page);
            public Task PushModalAsync(Page page, bool animated) => Application.Current.PushModal(page);
            public void RemovePage(Page page) => _p.RemovePage(page);
        }
    }

    public enum MasterBehavior { Default, SplitOnLandscape, Split, SplitOnPortrait, Popover }

    public class MasterDetailPage : Page
    {
        Page _master, _detail;
        public static readonly BindableProperty IsGestureEnabledProperty = BindableProperty.Create(nameof(IsGestureEnabled), typeof(bool), typeof(MasterDetailPage), true);
        public static readonly BindableProperty IsPresentedProperty = BindableProperty.Create(nameof(IsPresented), typeof(bool), typeof(MasterDetailPage), false,
            propertyChanged: (b, o, n) => { var m = (MasterDetailPage)b; m.IsPresentedChanged?.Invoke(m, EventArgs.Empty); Phone.RaiseChanged(); });
        public static readonly BindableProperty MasterBehaviorProperty = BindableProperty.Create(nameof(MasterBehavior), typeof(MasterBehavior), typeof(MasterDetailPage), MasterBehavior.Default);

        public bool IsGestureEnabled { get => (bool)GetValue(IsGestureEnabledProperty); set => SetValue(IsGestureEnabledProperty, value); }
        public bool IsPresented { get => (bool)GetValue(IsPresentedProperty); set => SetValue(IsPresentedProperty, value); }
        public MasterBehavior MasterBehavior { get => (MasterBehavior)GetValue(MasterBehaviorProperty); set => SetValue(MasterBehaviorProperty, value); }
        public event EventHandler IsPresentedChanged;

        public Page Master
        {
            get => _master;
            set
            {
                if (value != null && value.Title == null) throw new InvalidOperationException("Title property must be set on Master page");
                Swap(ref _master, value);
            }
        }

        public Page Detail { get => _detail; set => Swap(ref _detail, value); }

        void Swap(ref Page field, Page value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (field == value) return;
            OnPropertyChanging(name);
            var old = field;
            if (old != null) { if (HasAppeared) old.SendDisappearing(); RemoveChild(old); }
            field = value;
            if (value != null) { AddChild(value); if (Width >= 0) value.Layout(new Rectangle(0, 0, Width, Height)); if (HasAppeared) value.SendAppearing(); }
            OnPropertyChanged(name);
            Phone.RaiseChanged();
        }

        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(new Element[] { _master, _detail });
        internal override IEnumerable<Page> ShownChildren => new[] { _master, _detail }.Where(p => p != null);

        internal override void LayoutChildrenHeadless(double width, double height)
        {
            foreach (var p in ShownChildren) p.Layout(new Rectangle(0, 0, width, height));
        }

        protected override bool OnBackButtonPressed()
        {
            if (IsPresented && MasterBehavior != MasterBehavior.Split) { IsPresented = false; return true; }
            return Detail != null && Detail.SendBackButtonPressed();
        }

        public virtual bool ShouldShowToolbarButton() => true;
    }

    public abstract class MultiPage<T> : Page where T : Page
    {
        readonly ObservableCollection<T> _children = new ObservableCollection<T>();
        T _current;

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(MultiPage<>), null,
            propertyChanged: (b, o, n) => ((MultiPage<T>)b).Regenerate());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(MultiPage<>), null,
            propertyChanged: (b, o, n) => ((MultiPage<T>)b).Regenerate());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(MultiPage<>), null, BindingMode.TwoWay);

        protected MultiPage()
        {
            _children.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (T p in e.OldItems) { RemoveChild(p); if (p == _current) CurrentPage = _children.FirstOrDefault(); }
                if (e.NewItems != null) foreach (T p in e.NewItems) AddChild(p);
                if (_current == null && _children.Count > 0) CurrentPage = _children[0];
                PagesChanged?.Invoke(this, e);
                Phone.RaiseChanged();
            };
        }

        public IList<T> Children => _children;
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public event EventHandler CurrentPageChanged;
        public event NotifyCollectionChangedEventHandler PagesChanged;

        public T CurrentPage
        {
            get => _current;
            set
            {
                if (_current == value) return;
                OnPropertyChanging();
                var old = _current;
                if (old != null && HasAppeared) old.SendDisappearing();
                _current = value;
                if (value != null && Width >= 0) value.Layout(new Rectangle(0, 0, Width, Height));
                if (value != null && HasAppeared) value.SendAppearing();
                OnPropertyChanged();
                SelectedItem = value != null && ItemsSource != null ? value.BindingContext : value;
                OnCurrentPageChanged();
                Phone.RaiseChanged();
            }
        }

        protected virtual void OnCurrentPageChanged() => CurrentPageChanged?.Invoke(this, EventArgs.Empty);

        protected virtual T CreateDefault(object item)
        {
            var content = ItemTemplate?.CreateContent(item, this);
            var page = content as T;
            if (page == null) throw new InvalidOperationException("ItemTemplate must create a " + typeof(T).Name);
            page.BindingContext = item;
            return page;
        }

        void Regenerate()
        {
            if (ItemsSource == null || ItemTemplate == null) return;
            _children.Clear();
            _current = null;
            foreach (var item in ItemsSource) _children.Add(CreateDefault(item));
        }

        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(_children);
        internal override IEnumerable<Page> ShownChildren => _current == null ? Enumerable.Empty<Page>() : new Page[] { _current };

        internal override void LayoutChildrenHeadless(double width, double height) => _current?.Layout(new Rectangle(0, 0, width, height));

        protected override bool OnBackButtonPressed() => _current != null && _current.SendBackButtonPressed();
    }

    [ContentProperty(nameof(Children))]
    public class TabbedPage : MultiPage<Page>
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty UnselectedTabColorProperty = BindableProperty.Create(nameof(UnselectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Color SelectedTabColor { get => (Color)GetValue(SelectedTabColorProperty); set => SetValue(SelectedTabColorProperty, value); }
        public Color UnselectedTabColor { get => (Color)GetValue(UnselectedTabColorProperty); set => SetValue(UnselectedTabColorProperty, value); }
    }

    [ContentProperty(nameof(Children))]
    public class CarouselPage : MultiPage<ContentPage> { }

    public class Application : Element
    {
        static Application _current;
        Page _mainPage;
        ResourceDictionary _resources;
        internal readonly List<Page> ModalStackInternal = new List<Page>();
        Dictionary<string, object> _properties;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get => _current; set => _current = value; }

        public IReadOnlyList<Page> ModalStack => ModalStackInternal.AsReadOnly();

        public Page MainPage
        {
            get => _mainPage;
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                if (_mainPage == value) return;
                OnPropertyChanging();
                var old = _mainPage;
                if (old != null) { old.SendDisappearing(); RemoveChild(old); }
                _mainPage = value;
                AddChild(value);
                OnPropertyChanged();
                // shown once the current UI work is done (as the platform renders it after the call returns)
                void Show() { if (_mainPage == value && ModalStackInternal.Count == 0) value.SendAppearing(); Phone.RaiseChanged(); }
                if (UiThread.IsUiThread) UiThread.Current.Post(_ => Show(), null); else Show();
                Phone.RaiseChanged();
            }
        }

        public ResourceDictionary Resources
        {
            get { if (_resources == null) { _resources = new ResourceDictionary(); _resources.ValuesChanged += (s, e) => ResourcesChanged(); } return _resources; }
            set { _resources = value; if (value != null) value.ValuesChanged += (s, e) => ResourcesChanged(); ResourcesChanged(); }
        }
        internal override ResourceDictionary OwnResources => _resources;

        internal override IEnumerable<Element> ChildrenInternal => base.ChildrenInternal.Concat(new Element[] { _mainPage }).Concat(ModalStackInternal);

        static string PropertiesFile => Path.Combine(PhoneSettings.DataFolder, "PropertyStore.forms");

        /// <summary>Persisted in the phone's data folder (PropertyStore.forms), saved on SavePropertiesAsync and on sleep.</summary>
        public IDictionary<string, object> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<string, object>();
                    try
                    {
                        if (File.Exists(PropertiesFile))
                            using (var f = File.OpenRead(PropertiesFile))
                                _properties = (Dictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(f);
                    }
                    catch (Exception e) { Console.Error.WriteLine("Could not read application properties: " + e.Message); }
                }
                return _properties;
            }
        }

        public Task SavePropertiesAsync()
        {
            if (_properties == null) return Task.CompletedTask;
            using (var f = File.Create(PropertiesFile))
                new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(f, _properties);
            return Task.CompletedTask;
        }

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        /// <summary>Phone seam: the app's lifecycle (the Android activity stand-in calls these).</summary>
        public void SendStart() => OnStart();
        public void SendSleep() { OnSleep(); SavePropertiesAsync(); }
        public void SendResume() => OnResume();

        /// <summary>Phone seam: the hardware back key, as the activity passes it on: top popup, else top modal, else MainPage
        /// (containers hand it to their shown page). True when something handled it; false means the activity would close.</summary>
        public bool SendBackButtonPressed()
        {
            var top = Phone.Popups.LastOrDefault() ?? ModalStackInternal.LastOrDefault() ?? _mainPage;
            return top != null && top.SendBackButtonPressed();
        }

        public event EventHandler<Page> PageAppearing, PageDisappearing;
        public event EventHandler<ModalPushedEventArgs> ModalPushed;
        public event EventHandler<ModalPoppedEventArgs> ModalPopped;
        internal void OnPageAppearing(Page p) => PageAppearing?.Invoke(this, p);
        internal void OnPageDisappearing(Page p) => PageDisappearing?.Invoke(this, p);

        internal Task PushModal(Page page)
        {
            var under = ModalStackInternal.LastOrDefault() ?? _mainPage;
            under?.SendDisappearing();
            ModalStackInternal.Add(page);
            AddChild(page);
            page.SendAppearing();
            ModalPushed?.Invoke(this, new ModalPushedEventArgs(page));
            Phone.RaiseChanged();
            return Task.CompletedTask;
        }

        internal Task<Page> PopModal()
        {
            var page = ModalStackInternal.LastOrDefault();
            if (page == null) throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            page.SendDisappearing();
            ModalStackInternal.RemoveAt(ModalStackInternal.Count - 1);
            RemoveChild(page);
            (ModalStackInternal.LastOrDefault() ?? _mainPage)?.SendAppearing();
            ModalPopped?.Invoke(this, new ModalPoppedEventArgs(page));
            Phone.RaiseChanged();
            return Task.FromResult(page);
        }
    }

    public class ModalPushedEventArgs : EventArgs { public ModalPushedEventArgs(Page modal) { Modal = modal; } public Page Modal { get; } }
    public class ModalPoppedEventArgs : EventArgs { public ModalPoppedEventArgs(Page modal) { Modal = modal; } public Page Modal { get; } }
}
