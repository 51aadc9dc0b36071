/*
 * A PIN entry control that hides its input behind a numeric password keyboard, keeps the typed
 * text in the bindable FinEntryText and checks it against a digit count taken from the shared
 * ObvaTro.FinUPIData.PINLength. Each keystroke goes to FinEntry_TextChanged, which trims or clears
 * the text, writes it back through FinEntryText and, when IsMandatory is set, shows or hides the
 * red error line and updates IsValid. Bindable properties carry label, placeholder, colour, error
 * text, focus and validity flags in from XAML, and each property's change handler pushes the value
 * onto the inner finEntry, myLabel or ErrorMessg views. Setting FinErrorText also refocuses the
 * entry.
 */
using PrineRo.Helpers;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinMpinEntryThree : ContentView
    {
        /// <summary>
        /// The TextChanged handler is attached after InitializeComponent, because finEntry exists
        /// only once the XAML has loaded.
        /// </summary>
        public FinMpinEntryThree()
        {
            InitializeComponent();
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.IsPassword = true;
            finEntry.TextChanged += FinEntry_TextChanged;
        }
        /// <summary>
        /// Plain property with no change notification, so bindings see no update when validation
        /// changes it; callers must read it directly.
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Checks the shared ObvaTro.FinUPIData.PINTHREE value instead of this control's own text,
        /// and applies the same pass/fail visuals as typing does, whatever IsMandatory is.
        /// </summary>
        public void hidedata()
        {
            // For a PINLength of 4 the pattern is "^[0-9]{4}$": "1234" passes, while "123" or
            // "12a4" fail.
            if (System.Text.RegularExpressions.Regex.IsMatch(ObvaTro.FinUPIData.PINTHREE, "^[0-9]{" + ObvaTro.FinUPIData.PINLength.ToString() + "}$"))
            {
                ErrorLine.IsVisible = false;
                ValidationLine.BackgroundColor = Color.Transparent;
                IsValid = true;
            }
            else
            {
                FinErrorText = "Valid PIN should be " + ObvaTro.FinUPIData.PINLength.ToString() + " digits";
                ErrorLine.IsVisible = true;
                ValidationLine.BackgroundColor = Color.Red;
                IsValid = false;
            }
        }
        /// <summary>
        /// Assigning a handler here subscribes it to the inner entry's Completed event, so a XAML
        /// attribute can hook the keyboard's done action.
        /// </summary>
        public EventHandler CompletedChanged
        {
            set
            {
                finEntry.Completed += value;
            }
            get { return null; }
        }
        /// <summary>
        /// Runs on every edit. Because it writes FinEntryText, whose change handler sets
        /// finEntry.Text, a trimmed value raises TextChanged once more with the shorter text, and
        /// that second pass does the final validation.
        /// </summary>
        private async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any exception from the colour update, such as a null NewTextValue or an invalid hex
            // string, is swallowed so the rest of the handler still runs.
            try
            {
                if(e.NewTextValue.Length == 0)
                {
                    myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor);
                }
                else
                {
                    myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor);
                }
            }
            catch(Exception)
            {

            }
            // Mirrors the raw text first; the branches below may then replace it with a trimmed or
            // empty value.
            FinEntryText = e.NewTextValue;
            if (!String.IsNullOrEmpty(FinEntryText))
            {

                // With a PINLength of 4, typing "12345" leaves "1234". Over-long text is only
                // trimmed, so the dot check below is not reached for it.
                if (e.NewTextValue.Length > ObvaTro.FinUPIData.PINLength)
                {
                    FinEntryText = e.NewTextValue.Substring(0, ObvaTro.FinUPIData.PINLength);
                }
                else if (e.NewTextValue.Contains("."))
                {
                    // Clearing here raises TextChanged again with empty text, which then follows
                    // the empty-input branch at the end.
                    FinEntryText = "";
                }
                finEntry.Focus();
                // Optional fields skip validation on non-empty text, so IsValid keeps whatever
                // value it had before.
                if (IsMandatory)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(FinEntryText, "^[0-9]{" + ObvaTro.FinUPIData.PINLength.ToString() + "}$"))
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        // The message goes through FinErrorText, whose change handler copies it to
                        // ErrorMessg and refocuses the entry.
                        FinErrorText = "Valid PIN should be " + ObvaTro.FinUPIData.PINLength.ToString() + " digits";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
                }
            }
            else
            {
                // Empty input never shows an error. It counts as valid only when the field is
                // optional.
                ErrorLine.IsVisible = false;
                ValidationLine.BackgroundColor = Color.Transparent;
                IsValid = !IsMandatory;
            }
        }
        #region BindableProperty

        #region Label related

        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }
        public static readonly BindableProperty _labelText =
            BindableProperty.Create("FinLabelText", typeof(string), typeof(FinMpinEntryThree), "", BindingMode.TwoWay, propertyChanged: OnLabelChanged);

        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// The label text always follows the bound value, and the label stays visible whether or
        /// not that value is empty.
        /// </summary>
        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = true;
            }
            else
            {
                myLabel.IsVisible = true;
            }

        }

        #endregion
        #region Entry related

        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }
        public static readonly BindableProperty FinPlaceholderProperty =
           BindableProperty.Create("FinPlaceholder", typeof(string), typeof(FinMpinEntryThree), "Enter Placeholder", BindingMode.TwoWay, propertyChanged: OnPointSizeChanged);

        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Despite its name, this handler only copies the bound placeholder text onto the inner
        /// entry.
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
        public static readonly BindableProperty FinEntryTextProperty =
           BindableProperty.Create("FinEntryText", typeof(string), typeof(FinMpinEntryThree), null, BindingMode.TwoWay, propertyChanged: OnEntryChanged);

        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Pushing the value to finEntry.Text triggers FinEntry_TextChanged when the text differs.
        /// Writing FinEntryText back with the value it already holds raises no further property
        /// change, so the handlers do not loop.
        /// </summary>
        void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
        }
        #endregion
        #region Validation related
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }
        public static readonly BindableProperty _isMandatory =
            BindableProperty.Create("IsMandatory", typeof(bool), typeof(FinMpinEntryThree), false, BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Toggling the flag overwrites IsValid directly with the new flag, before any text is
        /// checked again.
        /// </summary>
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }

        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }
        public static readonly BindableProperty _textColor =
            BindableProperty.Create("FinTextColor", typeof(Color), typeof(FinMpinEntryThree), new Color(), BindingMode.TwoWay, propertyChanged: OnTextColor);

        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        }
        void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }
        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }
        public static readonly BindableProperty _errorText =
            BindableProperty.Create("FinErrorText", typeof(string), typeof(FinMpinEntryThree), "", BindingMode.TwoWay, propertyChanged: OnErrorChanged);

        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Every change of the error text, including those made by validation on each keystroke,
        /// also moves focus back to the entry.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }
        public static readonly BindableProperty _validText =
            BindableProperty.Create("FinIsValid", typeof(bool), typeof(FinMpinEntryThree), false, BindingMode.TwoWay, propertyChanged: OnIsValidChanged);

        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// A true FinIsValid shows the error line with a fixed prompt, and false hides it.
        /// Assigning FinErrorText here also refocuses the entry through its change handler.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                ErrorLine.IsVisible = true;
                FinErrorText = "Please Enter Something";
            }
            else
            {
                ErrorLine.IsVisible = false;
            }
        }
        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }
        public static readonly BindableProperty _focusText =
            BindableProperty.Create("FinFocus", typeof(bool), typeof(FinMpinEntryThree), false, BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);

        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryThree)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Lets a binding drive keyboard focus: true focuses the entry and false unfocuses it.
        /// Because the property is TwoWay with no code writing it back, setting the same value
        /// twice raises no change and does not refocus.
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
        #endregion
        #endregion
    }
}
