/*
 * Wraps a Xamarin.Forms Entry as a numeric, masked PIN field with a label, a show/hide toggle and
 * inline validation. Each bindable property uses a static callback that casts the bindable and
 * calls an instance method, which forwards the value to a named child control. Typed text flows
 * from the entry's TextChanged event into FinEntryText. That property's callback writes the text
 * back into the entry, so any correction re-raises TextChanged and the handler runs again on the
 * corrected value. Validation results go into the plain IsValid property, while the bindable
 * FinIsValid only drives the error message.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using PrineRo.ObvaTro;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinMpinEntry : ContentView
    {

        public static readonly BindableProperty _labelText =
      BindableProperty.Create("FinLabelText", typeof(string), typeof(FinMpinEntry), "", BindingMode.OneWay, null, OnLabelChanged);

        /// <summary>
        /// Property callbacks run only when a value changes, so defaults such as this placeholder
        /// text are not pushed into the child entry until a consumer sets a value.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty =
     BindableProperty.Create("FinPlaceholder", typeof(string), typeof(FinMpinEntry), "Enter Placeholder",
      BindingMode.OneWay, null, OnPointSizeChanged);

        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(nameof(FinEntryText), typeof(string), typeof(FinMpinEntry), null, BindingMode.OneWay, null, OnEntryChanged);

        /// <summary>
        /// Decides whether empty input counts as valid and whether the six-digit check runs for
        /// non-empty input.
        /// </summary>
        public static readonly BindableProperty _isMandatory = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(FinMpinEntry), false, BindingMode.OneWay, propertyChanged: OnMandatoryChanged);

        public static readonly BindableProperty _textColor = BindableProperty.Create(nameof(FinTextColor), typeof(Color), typeof(FinMpinEntry), default(Color), BindingMode.OneWay, null, OnTextColor);

        public static readonly BindableProperty _errorText =
       BindableProperty.Create(nameof(FinErrorText), typeof(string), typeof(FinMpinEntry), "", BindingMode.OneWay, null, OnErrorChanged);

        /// <summary>
        /// Drives only the error message's text and visibility; computed validity is kept in
        /// IsValid.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(nameof(FinIsValid), typeof(bool), typeof(FinMpinEntry), false, BindingMode.OneWay, null, OnIsValidChanged);

        public static readonly BindableProperty _focusText = BindableProperty.Create(nameof(FinFocus), typeof(bool), typeof(FinMpinEntry), false, BindingMode.OneWay, null, OnIsFocusChanged);

        public static readonly BindableProperty Iconvisible = BindableProperty.Create(nameof(IconVisibility), typeof(bool), typeof(FinMpinEntry), false, BindingMode.OneWay, null, OnVisibilityChanged);

        /// <summary>
        /// True while the PIN is masked; eye flips it together with IsPassword and the toggle
        /// glyph.
        /// </summary>
        private bool flag { get; set; }

        /// <summary>
        /// Holds the last validation result; it is not bindable, so callers must read it directly,
        /// and it is left unchanged when non-empty input is typed into an optional field.
        /// </summary>
        public bool IsValid { get; set; }

        public EventHandler CompletedChanged
        {
            get 
            {
                return null;
            }
            set
            {
                // Each assignment adds another subscription to the inner entry's Completed event
                // rather than replacing the previous handler.
                finEntry.Completed += value;
            }
        }

        /// <summary>
        /// Numeric, masked input and the TextChanged hook are set up before any bindable property
        /// is assigned, so later FinEntryText writes already pass through the handler.
        /// </summary>
        public FinMpinEntry()
        {
            InitializeComponent();
            flag = true;
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.IsPassword = true;
            finEntry.TextChanged += FinEntry_TextChanged;
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        /// <summary>
        /// Each call flips between masked and plain text and swaps the glyph to match, keyed off
        /// flag rather than reading IsPassword.
        /// </summary>
        public void eye(object sender, EventArgs e)
        {
            if (flag)
            {
                eye_pass.Text = "\uF06E";
                finEntry.IsPassword = false;
                flag = false;
            }
            else
            {
                eye_pass.Text = "\uF070";
                finEntry.IsPassword = true;
                flag = true;
            }
        }

        /// <summary>
        /// Mpin TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The entry already holds this value, so writing it back through FinEntryText raises
            // no second TextChanged.
            FinEntryText = e.NewTextValue;
            if (String.IsNullOrEmpty(e.NewTextValue))
            {
                // The label stays visible but turns transparent while the field is empty, and
                // takes the primary color once text is typed.
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
            }
            FinEntryText = e.NewTextValue;
            // A decimal point is rejected by restoring the previous text, which pushes that text
            // into the entry and re-enters this handler.
            if (FinEntryText != null && FinEntryText.Contains("."))
            {
                FinEntryText = e.OldTextValue;
            }
            if (!String.IsNullOrEmpty(FinEntryText))
            {
                // Example: pasting 1234567 leaves 123456, and the nested TextChanged validates
                // that. If a dot is typed into non-empty text, such as 12 becoming 12., the old
                // value passes the check above and the else branch clears the field entirely.
                if (e.NewTextValue.Length > 6)
                {
                    FinEntryText = e.NewTextValue.Substring(0, 6);
                }
                else if (e.NewTextValue.Contains("."))
                {
                    FinEntryText = "";
                }
                // Focus is kept on the field after each non-empty edit.
                finEntry.Focus();
                if (IsMandatory)
                {
                    // Only exactly six ASCII digits pass: 123456 is valid, while 12345 and 1234567
                    // are not.
                    if (Regex.IsMatch(FinEntryText, "^[0-9]{6}$"))
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        // Setting the message also moves focus to the entry through
                        // OnerrorChanged.
                        FinErrorText = "Valid PIN should be 6 digits";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
                }
            }
            else
            {
                // Empty input is valid only when the field is optional, and no error line is shown
                // for it even when the field is mandatory.
                ErrorLine.IsVisible = false;
                IsValid = !IsMandatory;
            }
        }

        public string FinLabelText
        {
            get
            {
                return (string)GetValue(_labelText);
            }
            set
            {
                SetValue(_labelText, value);
            }
        }

        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }

        void OnlablChanged(string oldValue, string newValue)
        {
            // An empty label text hides the label view; any other text shows it.
            myLabel.Text = newValue;
            if (String.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = false;
            }
            else
            {
                myLabel.IsVisible = true;
            }
        }

        public string FinPlaceholder
        {
            get
            {
                return (string)GetValue(FinPlaceholderProperty);
            }
            set
            {
                SetValue(FinPlaceholderProperty, value);
            }
        }

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        void OnPointSizeChanged(string oldValue, string newValue)
        {
            // Only the placeholder is forwarded here; no size is involved.
            finEntry.Placeholder = newValue;
        }

        public string FinEntryText { 
            get
            {
                return (string)GetValue(FinEntryTextProperty);
            }
            set
            {
                SetValue(FinEntryTextProperty, value);
            }
        }

        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }

        void OnTextChanged(string oldValue, string newValue)
        {
            // Assigning FinEntryText the value it already holds is a no-op for a bindable
            // property, so this does not recurse. The text color is reset to the configured entry
            // color on every text change, replacing any FinTextColor set earlier.
            finEntry.Text = newValue;
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        public bool IsMandatory
        {
            get
            {
                return (bool)GetValue(_isMandatory);
            }
            set
            {
                SetValue(_isMandatory, value);
            }
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // Validity is recomputed when the flag changes, without waiting for typing. Turning it
            // off makes the field valid, and turning it on requires the current text, with null
            // counted as empty, to be six digits.
            IsValid = !newValue || Regex.IsMatch(FinEntryText ?? "", "^[0-9]{6}$");
        }

        public Color FinTextColor
        {
            get
            {
                return (Color)GetValue(_textColor);
            }
            set
            {
                SetValue(_textColor, value);
            }
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        }
        void OnTextColor(Color oldValue, Color newValue)
        {
            // This color lasts only until the next text change, when OnTextChanged resets it.
            finEntry.TextColor = newValue;
        }

        public string FinErrorText
        {
            get
            {
                return (string)GetValue(_errorText);
            }
            set
            {
                SetValue(_errorText, value);
            }
        }

        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }
        void OnerrorChanged(string oldValue, string newValue)
        {
            // Every message change, including clearing it to empty, moves focus to the entry.
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }

        public bool FinIsValid
        {
            get
            {
                return (bool)GetValue(_validText);
            }
            set
            {
                SetValue(_validText, value);
            }
        }

        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            // True shows the message label with a generic prompt. False hides the error line and
            // clears the message, which also refocuses the entry through the string overload.
            if (newValue)
            {
                ErrorMessg.IsVisible = true;
                FinErrorText = "Please Enter Something";
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }

        }

        public bool FinFocus
        {
            get
            {
                return (bool)GetValue(_focusText);
            }
            set
            {
                SetValue(_focusText, value);
            }
        }

        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        void OnfocusChanged(bool oldValue, bool newValue)
        {
            // Only a change of value triggers this, so setting true twice in a row does not
            // refocus the entry.
            if (newValue)
            {
                finEntry.Focus();
            }
            else
            {
                finEntry.Unfocus();
            }
        }

        public bool IconVisibility
        {
            get
            {
                return (bool)GetValue(Iconvisible);
            }
            set
            {
                SetValue(Iconvisible, value);
            }
        }

        private static void OnVisibilityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntry)bindable).onvisibilitychanged((bool)oldValue, (bool)newValue);
        }
        void onvisibilitychanged(bool oldValue, bool newValue)
        {
            // The mapping is inverted: true hides the main container and false shows it. The
            // default false never fires this callback, so the container keeps its XAML visibility
            // until the property is set.
            if (newValue)
            {
                main.IsVisible = false;
            }
            else
            {
                main.IsVisible = true;
            }
        }
    }
}
