// Stand-in for Xamarin.Forms.Platform.Android: FormsAppCompatActivity hands the Forms app to the phone; renderer base classes compile but nothing draws them.
using System;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Headless;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>The activity last passed to Init (the obsolete global context the app uses).</summary>
        public static Context Context { get; private set; }
        public static bool IsInitialized { get; private set; }
        public static void Init(Context activity, Bundle bundle) { Context = activity; IsInitialized = true; }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    using AColor = global::Android.Graphics.Color;

    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        global::Xamarin.Forms.Application _application;
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        public FormsAppCompatActivity() { }
        protected FormsAppCompatActivity(IntPtr h, JniHandleOwnership t) : base(h, t) { }

        protected override void OnCreate(Bundle savedInstanceState) => base.OnCreate(savedInstanceState);

        /// <summary>Hands the app to the phone: it becomes Application.Current, gets its start, and the phone shows its MainPage.</summary>
        protected void LoadApplication(global::Xamarin.Forms.Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            if (!Forms.IsInitialized) Forms.Init(this, null);
            global::Xamarin.Forms.Application.Current = application;
            application.SendStart();
            Phone.RaiseChanged();
        }

        protected override void OnRestart() { base.OnRestart(); _application?.SendResume(); }
        protected override void OnStop() { base.OnStop(); _application?.SendSleep(); }

        /// <summary>The back key goes to the top popup, modal page or main page; when none handles it the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var app = _application ?? global::Xamarin.Forms.Application.Current;
            if (app != null && app.SendBackButtonPressed()) return;
            base.OnBackPressed();
        }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) => self.IsDefault ? AColor.Transparent
            : new AColor((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
        public static AColor ToAndroid(this Color self, Color defaultColor) => self.IsDefault ? defaultColor.ToAndroid() : self.ToAndroid();
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
    }

    public class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        public VisualElementRenderer() { }
        public VisualElementRenderer(Context context) : base(context) { }
        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public global::Android.Views.ViewGroup ViewGroup => this;
        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null) Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer() { }
        protected ViewRenderer(Context context) : base(context) { }
        public TNativeView Control { get; private set; }
        protected void SetNativeControl(TNativeView control) { Control = control; AddView(control); }
    }

    public class FormsEditText : global::Android.Widget.EditText { public FormsEditText(Context context) : base(context) { } }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer() { }
        public EntryRenderer(Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e) { if (Control == null && e.NewElement != null) SetNativeControl(new FormsEditText(Context)); }
    }

    public class ButtonRenderer : ViewRenderer<Button, AndroidX.AppCompat.Widget.AppCompatButton>
    {
        public ButtonRenderer() { }
        public ButtonRenderer(Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e) { if (Control == null && e.NewElement != null) SetNativeControl(new AndroidX.AppCompat.Widget.AppCompatButton(Context)); }
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer() { }
        public LabelRenderer(Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e) { if (Control == null && e.NewElement != null) SetNativeControl(new global::Android.Widget.TextView(Context)); }
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer() { }
        public ListViewRenderer(Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e) { if (Control == null && e.NewElement != null) SetNativeControl(new global::Android.Widget.ListView(Context)); }
    }

    public class BoxRenderer : VisualElementRenderer<BoxView>
    {
        public BoxRenderer() { }
        public BoxRenderer(Context context) : base(context) { }
    }

    public class ScrollViewRenderer : global::Android.Views.ViewGroup, IVisualElementRenderer
    {
        public ScrollViewRenderer() { }
        public ScrollViewRenderer(Context context) : base(context) { }
        public ScrollView Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;
        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (ScrollView)element;
            OnElementChanged(new VisualElementChangedEventArgs(old, element));
        }
        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) => ElementChanged?.Invoke(this, e);
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View> { }
}

namespace AndroidX.AppCompat.Widget
{
    [Register("androidx/appcompat/widget/AppCompatButton", DoNotGenerateAcw = true)]
    public class AppCompatButton : Android.Widget.TextView { public AppCompatButton(Android.Content.Context context) : base(context) { } }
}
