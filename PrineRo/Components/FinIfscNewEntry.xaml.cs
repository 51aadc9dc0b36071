/*
 * Wraps an Entry in a labelled view that takes a code of up to eleven characters, uppercases it
 * and, when IsMandatory is set, checks it against a fixed pattern and shows an error line. Each
 * bindable property hands its new value from a static change callback to an instance method, which
 * updates the inner entry, label, error text or stack. Typing goes through FinEntry_TextChanged.
 * It copies the text into FinEntryText and rewrites the entry's text, so the handler runs again,
 * nested, before the pattern check reads FinEntryText. IsValid is a plain property written by the
 * text handler and by changes to IsMandatory.
 */
using System;
using System.Text.RegularExpressions;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinIfscNewEntry : ContentView
    {
        public FinIfscNewEntry()
        {
            InitializeComponent();
            // The starting color comes from shared FinUPIData. FinTextColor can override it, but
            // every later FinEntryText change puts this color back.
            this.finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
            this.finEntry.Keyboard = Keyboard.Text;
            // Subscribed after InitializeComponent because finEntry is only assigned once the XAML
            // has loaded.
            this.finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Not bindable: it takes the IsMandatory value when that changes, then the result of each
        /// pattern check while IsMandatory is true.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Each assignment adds the handler to finEntry.Completed, and nothing ever removes it. The
        /// getter always returns null, so callers can attach a handler here but never read one
        /// back.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set { finEntry.Completed += value; }
        }

        /// <summary>
        /// Works like CompletedChanged: each assignment adds another handler to finEntry.Focused,
        /// and the getter returns null.
        /// </summary>
        public EventHandler<FocusEventArgs> FinFocused
        {
            get { return null; }
            set { finEntry.Focused += value; }
        }


        /// <summary>
        /// The default empty string never raises OnLabelChanged, because Xamarin.Forms skips the
        /// callback for the default value. The label keeps its XAML visibility until a caption is
        /// assigned.
        /// </summary>
        public static readonly BindableProperty _labelText =  BindableProperty.Create(nameof(FinLabelText), typeof(string), typeof(FinIfscNewEntry),
   "", BindingMode.OneWay, null, OnLabelChanged);
        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }

        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }

        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            // An empty or null caption hides the label instead of showing a blank one.
            if (string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = false;
            }
            else
            {
                myLabel.IsVisible = true;
            }
        }

        /// <summary>
        /// The callback only copies the placeholder into finEntry. The default "Enter Placeholder"
        /// never reaches the entry until some value is assigned.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(nameof(FinPlaceholder), typeof(string), typeof(FinIfscNewEntry),
         "Enter Placeholder", BindingMode.OneWay, null, OnPointSizeChanged);
        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }

        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        void OnPointSizeChanged(string oldValue, string newValue)
        {
            this.finEntry.Placeholder = newValue;
        }

        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(nameof(FinEntryText), typeof(string), typeof(FinIfscNewEntry),
         null, BindingMode.OneWay, null, OnEntryChanged);
        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }

        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }

        void OnTextChanged(string oldValue, string newValue)
        {
            // If the value differs, this raises finEntry.TextChanged and so runs
            // FinEntry_TextChanged. The next line stores the value FinEntryText already holds, and
            // SetValue ignores an equal value.
            this.finEntry.Text = newValue;
            this.FinEntryText = newValue;
            // Resets the color on every text change, replacing any FinTextColor set earlier.
            this.finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        public static readonly BindableProperty _isMandatory = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(FinIfscNewEntry),
         false, BindingMode.OneWay, null, OnMandatoryChanged);
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // IsValid simply copies the flag, so setting IsMandatory true marks the control valid
            // before any text has been checked.
            IsValid = newValue;
        }


        public static readonly BindableProperty _textColor = BindableProperty.Create(nameof(FinTextColor), typeof(Color), typeof(FinIfscNewEntry),
       default(Color), BindingMode.OneWay, null, OnTextColor);
        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }

        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        }

        void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }

        public static readonly BindableProperty _errorText = BindableProperty.Create(nameof(FinErrorText), typeof(string), typeof(FinIfscNewEntry),
        "",  BindingMode.OneWay, null, OnErrorChanged);
        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }

        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }

        void OnerrorChanged(string oldValue, string newValue)
        {
            this.ErrorMessg.Text = newValue;
            // Every change of error text, including clearing it, puts focus back on the entry.
            this.finEntry.Focus();
        }

        /// <summary>
        /// Despite its name, this drives the error display. True shows ErrorLine with a generic
        /// message; false hides it and clears the text, which also refocuses the entry through
        /// OnerrorChanged(string).
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(nameof(FinIsValid), typeof(bool), typeof(FinIfscNewEntry),
        false, BindingMode.OneWay, null, OnIsValidChanged);
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }

        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.ErrorLine.IsVisible = true;
                this.FinErrorText = "Please Enter Something";
            }
            else
            {
                this.ErrorLine.IsVisible = false;
                this.FinErrorText = "";
            }
        }

        /// <summary>
        /// The default is true. Assigning true again raises no callback, so only a change to false
        /// disables the entry.
        /// </summary>
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(nameof(FinIsEnabled), typeof(bool), typeof(FinIfscNewEntry), true, BindingMode.OneWay, null, OnIsEnabledChanged);
        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }

        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
        }

        void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.finEntry.IsEnabled = true;
            }
            else
            {
                this.finEntry.IsEnabled = false;
            }
        }

        public static readonly BindableProperty _focusText = BindableProperty.Create(nameof(FinFocus), typeof(bool), typeof(FinIfscNewEntry), false, BindingMode.OneWay, null, OnIsFocusChanged);
        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }

        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        void OnfocusChanged(bool oldValue, bool newValue)
        {
            // The callback runs only on a change, so setting FinFocus true twice focuses the entry
            // once. To focus again, a caller must first set it to false.
            if (newValue)
            {
                this.finEntry.Focus();
            }
            else
            {
                this.finEntry.Unfocus();
            }
        }

        public static readonly BindableProperty _visibleProperty = BindableProperty.Create(nameof(FinIsVisible), typeof(bool), typeof(FinIfscNewEntry), true, BindingMode.OneWay, null, OnIsVisibleChanged);
        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }

        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIfscNewEntry)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
        }

        void OnvisibleChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                // Hides the whole MainStack: label, entry and error line together.
                this.MainStack.IsVisible = true;
            }
            else
            {
                this.MainStack.IsVisible = false;
            }
        }

        async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Records the time of every text change in shared state, including clearing the text.
            FinUPIData.setOlderDate = DateTime.Now;
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                // Hides the caption by color only, so it keeps its place in the layout. Any
                // non-empty text shows it in the primary color.
                this.myLabel.TextColor = Color.Transparent;
            }
            else
            {
                this.myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
            }

            // Goes through OnTextChanged, which writes the same text back to finEntry and
            // therefore raises no second event.
            this.FinEntryText = e.NewTextValue;
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                if (e.NewTextValue.Length > 11)
                {
                    // Longer input, such as twelve pasted characters, is cut to eleven. Writing
                    // finEntry.Text fires this handler again, and that nested pass uppercases the
                    // shortened text.
                    finEntry.Text = e.NewTextValue.Substring(0, 11);
                }
                else
                {
                    // For "abcd0" this writes "ABCD0" and re-enters the handler. The nested pass
                    // sets FinEntryText to "ABCD0" and finds nothing more to change, so the check
                    // below reads the uppercased value on return.
                    finEntry.Text = finEntry.Text.ToUpper();
                }
                if (IsMandatory)
                {
                    // Requires exactly eleven characters: four from the first class, a literal 0,
                    // then six from the second. For example, "ABCD0123456" matches, while
                    // "ABCD1123456" fails at the fifth character. Both classes also accept
                    // lowercase.
                    var containsNumber = Regex.IsMatch(FinEntryText, "^[A-Z|a-z]{4}0([\\d|a-z|A-Z]){6}$");
                    if (containsNumber)
                    {
                        this.ErrorLine.IsVisible = false;
                        IsValid = true;
                    }
                    else
                    {
                        // Setting the message also refocuses the entry through OnerrorChanged.
                        // Valid input hides the line but leaves the last message text in place.
                        FinErrorText = "Please Enter Valid IFSC Code";
                        this.ErrorLine.IsVisible = true;
                        IsValid = false;
                    }

                }

            }
        }
    }
}
