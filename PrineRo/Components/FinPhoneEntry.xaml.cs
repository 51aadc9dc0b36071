/*
 * Wraps an Entry as a labelled phone-number input. Bindable properties push label, placeholder,
 * text, color, error, enabled, focus and visibility values onto the XAML children myLabel,
 * finEntry, ErrorMessg, ErrorLine and MainStack through their propertyChanged callbacks. Each edit
 * goes to FinEntry_TextChanged, which stamps a shared timestamp, recolors the label and copies the
 * text into FinEntryText; when IsMandatory is set, it also trims the text to ten characters and
 * checks for exactly ten digits. That result is kept in the plain IsValid property and shown
 * through FinErrorText and ErrorLine.
 */
using PrineRo.ObvaTro;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class FinPhoneEntry : ContentView
    {
        /// <summary>
        /// Changes go to OnlablChanged, which hides the label for a null or empty value; as with
        /// every property here, the callback does not run for the default value.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create(propertyName: "FinLabelText",
               returnType: typeof(string),
               declaringType: typeof(FinPhoneEntry),
               defaultValue: "",
               propertyChanged: OnLabelChanged);

        /// <summary>
        /// The placeholder reaches finEntry only when a value is set, so the default string is
        /// never shown unless assigned explicitly.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(propertyName: nameof(FinPlaceholder),
        returnType: typeof(string),
       declaringType: typeof(FinPhoneEntry),
        defaultValue: "Enter Placeholder",
        propertyChanged: OnPointSizeChanged);

        /// <summary>
        /// Text flows both ways: typing sets this property in FinEntry_TextChanged, and setting it
        /// from a binding writes finEntry.Text in OnTextChanged.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(propertyName: nameof(FinEntryText),
        returnType: typeof(string),
       declaringType: typeof(FinPhoneEntry),
        defaultValue: null,
        propertyChanged: OnEntryChanged);

        /// <summary>
        /// A plain property, so bindings get no notification. It is recomputed on each non-empty
        /// edit while IsMandatory is true, and whenever IsMandatory changes.
        /// </summary>
        public bool IsValid { get; set; } = true;

        /// <summary>
        /// Only the setter does work: each assignment subscribes another handler to the inner
        /// Entry's Completed event, and none is ever removed.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set => finEntry.Completed += value;
        }

        public FinPhoneEntry()
        {
            InitializeComponent();
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every text change records the current time in the shared FinUPIData.setOlderDate
            // field, including changes made from code.
            FinUPIData.setOlderDate = DateTime.Now;
            // While the box is empty, the floating label is made transparent rather than hidden;
            // once there is text, it takes the primary color.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
               
            }
            else
            {
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
               
            }

            // Because OnTextChanged writes this value back to finEntry.Text, this assignment and
            // the corrections below also change what the user sees.
            FinEntryText = e.NewTextValue;
            // A decimal point is undone by restoring the previous text. For example, typing '.'
            // after '123' puts '123' back.
            if (FinEntryText != null && FinEntryText.Contains("."))
            {
                FinEntryText = e.OldTextValue;
            }
            // Empty text clears the error line whether or not the field is mandatory; validation
            // runs only for non-empty text.
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                if (IsMandatory)
                {
                    // Trims from the raw new text. For example, pasting '98765432101' leaves
                    // '9876543210'.
                    if (e.NewTextValue.Length > 10)
                    {
                        FinEntryText = e.NewTextValue.Substring(0, 10);
                    }
                    // Exactly ten digits pass. For example, '9876543210' hides the error and sets
                    // IsValid true, while '98765' takes the else branch.
                    if (Regex.IsMatch(FinEntryText, @"^[0-9]{10}$") || FinEntryText.Length == 0)
                    {
                        ErrorLine.IsVisible = false;
                        IsValid = true;
                    }
                    else
                    {
                        // Setting the message also focuses the Entry through OnerrorChanged, but
                        // only the first time, since an unchanged value raises no callback.
                        FinErrorText = "Mobile No should be 10 digits";
                        ErrorLine.IsVisible = true;
                        IsValid = false;
                    }
                }
            }
            else
            {
                ErrorLine.IsVisible = false;
            }
        }

        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }

            set { SetValue(_labelText, value); }
        }
        /// <summary>
        /// Each static callback casts the bindable to this control and forwards to the instance
        /// handler; every property below follows the same pattern.
        /// </summary>
        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnlablChanged(oldValue: (string)oldValue, newValue: (string)newValue);
        }
        /// <summary>
        /// The label text is always set, even when it is then hidden.
        /// </summary>
        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = false;
            }
            else { myLabel.IsVisible = true; }
        }
        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }
        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnPointSizeChanged(oldValue: (string)oldValue, newValue: (string)newValue);
        }
        /// <summary>
        /// Only the inner Entry's placeholder is affected.
        /// </summary>
        void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }
        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }
        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnTextChanged(oldValue: (string)oldValue, newValue: (string)newValue);
        }
        /// <summary>
        /// Writing finEntry.Text raises TextChanged and so reruns FinEntry_TextChanged. The
        /// reassignment to FinEntryText stores the value it already holds. The text color is then
        /// forced to a fixed grey, replacing FinTextColor and the constructor color.
        /// </summary>
        void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex("#737374");
        }

        public static readonly BindableProperty _isMandatory = BindableProperty.Create(propertyName: "IsMandatory",
            returnType: typeof(bool),
            declaringType: typeof(FinPhoneEntry),
            defaultValue: false,
            propertyChanged: OnMandatoryChanged);

        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }
        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnMandatoryChanged(oldValue: (bool)oldValue, newValue: (bool)newValue);
        }
        /// <summary>
        /// Turning mandatory off makes IsValid true. Turning it on makes IsValid true only for
        /// exactly ten digits, so null or '12345' gives false. ErrorLine is left unchanged.
        /// </summary>
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = !newValue || (FinEntryText != null && Regex.IsMatch(FinEntryText, @"^[0-9]{10}$"));
        }


        /// <summary>
        /// The default is the default Color struct value. A color set here lasts only until
        /// FinEntryText next changes, when OnTextChanged resets it to grey.
        /// </summary>
        public static readonly BindableProperty _textColor = BindableProperty.Create(propertyName: "FinTextColor",
               returnType: typeof(Color),
               declaringType: typeof(FinPhoneEntry),
               defaultValue: new Color(),
               propertyChanged: OnTextColor);

        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }

            set { SetValue(_textColor, value); }
        }
        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnTextColor(oldValue: (Color)oldValue, newValue: (Color)newValue);
        }
        void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }

        public static readonly BindableProperty _errorText = BindableProperty.Create(propertyName: "FinErrorText",
               returnType: typeof(string),
               declaringType: typeof(FinPhoneEntry),
               defaultValue: "",
               propertyChanged: OnErrorChanged);

        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }

            set { SetValue(_errorText, value); }
        }
        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnerrorChanged(oldValue: (string)oldValue, newValue: (string)newValue);
        }
        /// <summary>
        /// Any change of the message, including clearing it, moves focus to the Entry.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }

        /// <summary>
        /// Despite its name, a true value displays the error state; FinEntry_TextChanged does not
        /// read it.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(propertyName: "FinIsValid",
              returnType: typeof(bool),
              declaringType: typeof(FinPhoneEntry),
              defaultValue: false,
              propertyChanged: OnIsValidChanged);

        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }

            set { SetValue(_validText, value); }
        }
        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnerrorChanged(oldValue: (bool)oldValue, newValue: (bool)newValue);
        }
        /// <summary>
        /// True shows the error line with 'Please Enter Something', and false hides it and clears
        /// the message. Both paths go through FinErrorText, so either one also focuses the Entry
        /// when the message differs.
        /// </summary>
        public void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                ErrorLine.IsVisible = true;
                FinErrorText = "Please Enter Something";
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }

        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(propertyName: "FinIsEnabled",
               returnType: typeof(bool),
               declaringType: typeof(FinPhoneEntry),
               defaultValue: true,
               propertyChanged: OnIsEnabledChanged);

        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }

            set { SetValue(_enabledProperty, value); }
        }
        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnenabledChanged(oldValue: (bool)oldValue, newValue: (bool)newValue);
        }
        /// <summary>
        /// Only the inner Entry is enabled or disabled; the label and error line keep their state.
        /// </summary>
        void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                finEntry.IsEnabled = true;
            }
            else
            {
                finEntry.IsEnabled = false;
            }
        }

       

        public static readonly BindableProperty _focusText = BindableProperty.Create(propertyName: "FinFocus",
              returnType: typeof(bool),
              declaringType: typeof(FinPhoneEntry),
              defaultValue: false,
              propertyChanged: OnIsFocusChanged);

        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }

            set { SetValue(_focusText, value); }
        }
        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnfocusChanged(oldValue: (bool)oldValue, newValue: (bool)newValue);
        }
        /// <summary>
        /// The callback runs only when the value changes, so setting true twice focuses only once.
        /// To refocus, set false first.
        /// </summary>
        void OnfocusChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                finEntry.Focus();
            }
            else
            {
                finEntry.Unfocus();
            }
        }

        public static readonly BindableProperty _checkedProperty = BindableProperty.Create(propertyName: "FinIsChecked",
              returnType: typeof(bool),
              declaringType: typeof(FinPhoneEntry),
              defaultValue: true,
              propertyChanged: OnIsCheckedChanged);

        public bool FinIsChecked
        {
            get { return (bool)GetValue(_checkedProperty); }

            set { SetValue(_checkedProperty, value); }
        }
        static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OncheckedChanged(oldValue: (bool)oldValue, newValue: (bool)newValue);
        }
        /// <summary>
        /// Only false acts, by hiding the error line; true neither shows it nor touches IsValid.
        /// </summary>
        void OncheckedChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                ErrorLine.IsVisible = false;
            }
        }
        public static readonly BindableProperty _visibleProperty = BindableProperty.Create(propertyName: "FinIsVisible",
              returnType: typeof(bool),
              declaringType: typeof(FinPhoneEntry),
              defaultValue: true,
              propertyChanged: OnIsVisibleChanged);

        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }

            set { SetValue(_visibleProperty, value); }
        }
        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPhoneEntry)bindable).OnvisibleChanged(oldValue: (bool)oldValue, newValue: (bool)newValue);
        }
        /// <summary>
        /// Toggles MainStack rather than this view's own IsVisible.
        /// </summary>
        void OnvisibleChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                MainStack.IsVisible = true;
            }
            else
            {
                MainStack.IsVisible = false;
            }
        }
    }
}
