// Stand-in for Android.Views, Android.Widget, Android.Text, Android.InputMethodServices, Android.Manifest/Resource ids and the namespaces the app only imports: plain data holders, nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Xamarin.Forms.Headless;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400, Secure = 0x2000, LayoutNoLimits = 0x200, TranslucentStatus = 0x4000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }
    [Flags] public enum SoftInput { StateUnspecified = 0, AdjustResize = 0x10, AdjustPan = 0x20, StateHidden = 2, StateAlwaysHidden = 3 }
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public interface IWindowManager : IJavaObject { }
    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager { }

    [Register("android/view/Window", DoNotGenerateAcw = true)]
    public class Window : Java.Lang.Object
    {
        /// <summary>The window flags (e.g. WindowManagerFlags.Secure: screenshots of this window are blocked).</summary>
        public WindowManagerFlags Flags { get; private set; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetSoftInputMode(SoftInput mode) { }
        public void SetStatusBarColor(Color color) { }
    }

    [Register("android/view/View", DoNotGenerateAcw = true)]
    public class View : Java.Lang.Object
    {
        Context _context;
        public View() { }
        public View(Context context) { _context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) { _context = context; }
        protected View(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public Context Context => _context ?? Xamarin.Forms.Forms.Context;
        public ViewStates Visibility { get; set; }
        public int Width { get; protected set; }
        public int Height { get; protected set; }
        public float Elevation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float TranslationZ { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Drawable Background { get; set; }
        public ColorStateList BackgroundTintList { get; set; }
        public Android.Views.Animations.Animation Animation { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public virtual void Draw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        public Android.OS.IBinder WindowToken { get; } = new Android.OS.Binder();
        public void Invalidate() { }
        public bool RequestFocus() => true;
        public void ClearFocus() { }
    }

    [Register("android/view/ViewGroup", DoNotGenerateAcw = true)]
    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();
        public ViewGroup() { }
        public ViewGroup(Context context) : base(context) { }
        protected ViewGroup(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        public void AddView(View child) => _children.Add(child);
        public void RemoveView(View child) => _children.Remove(child);
        public void RemoveAllViews() => _children.Clear();
    }
}

namespace Android.Views.Animations
{
    [Register("android/view/animation/Animation", DoNotGenerateAcw = true)]
    public abstract class Animation : Java.Lang.Object
    {
        public class AnimationEndEventArgs : EventArgs { }
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public long Duration { get; set; }
        /// <summary>Animations finish at once: the end event is raised when the animation starts.</summary>
        public void Start() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs());
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>The soft keyboard: nothing is drawn, so hiding it always succeeds.</summary>
    [Register("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, NumberVariationPassword = 0x10, TextVariationPassword = 0x80, TextFlagNoSuggestions = 0x80000 }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod : IJavaObject
    {
        Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, Android.Views.View view);
    }

    [Register("android/text/method/PasswordTransformationMethod", DoNotGenerateAcw = true)]
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public virtual Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, Android.Views.View view) => new Java.Lang.String(new string('•', source.Length()));
    }
}

namespace Android.Text.Format
{
    /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class Formatter : Java.Lang.Object { Formatter() { } }
}

namespace Android.Text.Style
{
    /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class ForegroundColorSpan : Java.Lang.Object { public ForegroundColorSpan(int color) { } }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>Toasts go to Phone.Toasts.</summary>
    [Register("android/widget/Toast", DoNotGenerateAcw = true)]
    public class Toast : Java.Lang.Object
    {
        readonly string _text;
        Toast(string text) { _text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => new Toast(text?.ToString());
        public void Show() => Phone.Toasts.Add(_text);
    }

    [Register("android/widget/TextView", DoNotGenerateAcw = true)]
    public class TextView : Android.Views.View
    {
        public TextView() { }
        public TextView(Context context) : base(context) { }
        protected TextView(IntPtr h, JniHandleOwnership t) : base(h, t) { }
        public string Text { get; set; }
        public float TextSize { get; set; } = 14;
        public Typeface Typeface { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        public void SetTextColor(Color color) { }
    }

    [Register("android/widget/EditText", DoNotGenerateAcw = true)]
    public class EditText : TextView
    {
        public EditText() { }
        public EditText(Context context) : base(context) { }
        public EditText(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        protected EditText(IntPtr h, JniHandleOwnership t) : base(h, t) { }
    }

    [Register("android/widget/CompoundButton", DoNotGenerateAcw = true)]
    public abstract class CompoundButton : TextView
    {
        bool _checked;
        protected CompoundButton() { }
        protected CompoundButton(Context context) : base(context) { }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public bool Checked { get => _checked; set { if (_checked == value) return; _checked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); } }
        public ColorStateList ButtonTintList { get; set; }
    }

    [Register("android/widget/CheckBox", DoNotGenerateAcw = true)]
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    [Register("android/widget/ListView", DoNotGenerateAcw = true)]
    public class ListView : Android.Views.ViewGroup
    {
        public ListView(Context context) : base(context) { }
    }
}

namespace Android.InputMethodServices
{
    [Register("android/inputmethodservice/KeyboardView", DoNotGenerateAcw = true)]
    public class KeyboardView : Android.Views.View
    {
        public KeyboardView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public bool PreviewEnabled { get; set; } = true;
    }
}

namespace Android.Media
{
    /// <summary>EXIF of a JPEG file: only the orientation tag is read (0 when absent, as for PNG).</summary>
    [Register("android/media/ExifInterface", DoNotGenerateAcw = true)]
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        readonly string _orientation;
        public ExifInterface(string filename) { _orientation = Android.Graphics.ImageInfo.ExifOrientation(Java.IO.File.ToHost(filename)).ToString(); }
        public string GetAttribute(string tag) => tag == TagOrientation ? _orientation : null;
        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation ? int.Parse(_orientation) : defaultValue;
    }
}

namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string ReceiveSms = "android.permission.RECEIVE_SMS";
            public const string ReadSms = "android.permission.READ_SMS";
            public const string SendSms = "android.permission.SEND_SMS";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string ReadPhoneNumbers = "android.permission.READ_PHONE_NUMBERS";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ManageDocuments = "android.permission.MANAGE_DOCUMENTS";
            public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
            public const string CallPhone = "android.permission.CALL_PHONE";
        }
    }

    public sealed partial class Resource
    {
        public static class Attribute
        {
            public const int ColorActivatedHighlight = 0x01010390;
            public const int StatePressed = 0x010100a7;
            public const int StateEnabled = 0x0101009e;
            public const int StateChecked = 0x010100a0;
            public const int StateFocused = 0x0101009c;
        }
    }
}

namespace Android.Hardware { /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class SensorManager : Java.Lang.Object { SensorManager() { } } }
namespace Android.Locations { /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class LocationManager : Java.Lang.Object { LocationManager() { } } }
namespace Android.Nfc { /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class NfcAdapter : Java.Lang.Object { NfcAdapter() { } } }
namespace Android.Print { /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class PrintManager : Java.Lang.Object { PrintManager() { } } }
namespace Android.Telecom { /// <summary>Placeholder: the app imports this namespace without using a member.</summary>
    public sealed class TelecomManager : Java.Lang.Object { TelecomManager() { } } }
namespace Android.Gms.Maps { /// <summary>Placeholder (Google Play services maps): imported without a member used.</summary>
    public sealed class GoogleMap : Java.Lang.Object { GoogleMap() { } } }
namespace Android.Gms.Maps.Model { /// <summary>Placeholder (Google Play services maps): imported without a member used.</summary>
    public sealed class LatLng : Java.Lang.Object { public LatLng(double latitude, double longitude) { } } }
