/*
 * Provides a masked numeric entry for a six-digit IIN, with a label, an error message line and a
 * validation underline. Each bindable property's static change callback casts the bindable and
 * forwards to an instance handler that updates the inner controls. Every text change runs
 * FinEntry_TextChanged, which rejects dots, cuts input to six characters and writes the result
 * back through FinEntryText, whose callback sets the inner entry's text. When IsMandatory is set,
 * it also updates IsValid and the error visuals. IsValid is a plain property for callers to read;
 * only IsMandatory changes and validation set it.
 */
using System;
using System.Text.RegularExpressions;
using PrineRo.ObvaTro;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinIINEntry : ContentView
    {
        /// <summary>
        /// Change callbacks on these properties run only when a new value differs from the stored
        /// one, so assigning the same value twice has no further effect.
        /// </summary>
        private static readonly BindableProperty _labelText = BindableProperty.Create("FinLabelText",
            typeof(string), typeof(FinIINEntry), "", BindingMode.OneWay, null,
            OnLabelChanged);

        /// <summary>
        /// The default placeholder is not copied into the inner entry, because the callback does
        /// not run for defaults; only an explicit assignment reaches finEntry.
        /// </summary>
        private static readonly BindableProperty _placeholder = BindableProperty.Create("FinPlaceholder",
            typeof(string), typeof(FinIINEntry), "Enter Placeholder", BindingMode.OneWay, null,
            OnPointSizeChanged);

        private static readonly BindableProperty _EntryText = BindableProperty.Create("FinEntryText",
            typeof(string), typeof(FinIINEntry), default(string), BindingMode.OneWay, null,
            OnEntryChanged);

        private static readonly BindableProperty _isMandatory = BindableProperty.Create("IsMandatory",
            typeof(bool), typeof(FinIINEntry), default(bool), BindingMode.OneWay, null, OnMandatoryChanged);

        private static readonly BindableProperty _textColor = BindableProperty.Create("FinTextColor",
            typeof(Color), typeof(FinIINEntry), default(Color), BindingMode.OneWay, null, OnTextColor);

        private static readonly BindableProperty _errorText =
            BindableProperty.Create("FinErrorText", typeof(string), typeof(FinIINEntry), "",
                BindingMode.OneWay, null,
                OnErrorChanged);

        public static readonly BindableProperty _validText = BindableProperty.Create("FinIsValid", typeof(bool),
            typeof(FinIINEntry), default(bool),
            BindingMode.OneWay, null, OnIsValidChanged);

        /// <summary>
        /// The true default is likewise never pushed through the callback, so the inner entry keeps
        /// its own enabled state until FinIsEnabled is set.
        /// </summary>
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create("FinIsEnabled",
            typeof(bool), typeof(FinIINEntry), true,
            BindingMode.OneWay, null, OnIsEnabledChanged);

        public static readonly BindableProperty _focusText = BindableProperty.Create("FinFocus",
            typeof(bool), typeof(FinIINEntry), default(bool),
            BindingMode.OneWay, null, OnIsFocusChanged);


        public FinIINEntry()
        {
            InitializeComponent();
            // Telephone keyboard plus password masking gives hidden numeric-style input; the
            // handler wired here does all trimming and validation.
            finEntry.Keyboard = Keyboard.Telephone;
            finEntry.IsPassword = true;
            finEntry.TextChanged += FinEntry_TextChanged;
            // The initial colour comes from shared static settings and is set again each time
            // FinEntryText changes.
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        public bool IsValid { get; set; }

        /// <summary>
        /// The getter always returns null and each assignment adds one more handler to the inner
        /// Completed event, so assigning twice subscribes twice.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get => null;
            set => finEntry.Completed += value;
        }

        public EventHandler<FocusEventArgs> FinFocused
        {
            get => null;
            set => finEntry.Focused += value;
        }

        private async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each edit stores the current time in a shared static field.
            FinUPIData.setOlderDate = DateTime.Now;
            // The label is hidden by making it transparent while the field is empty and shown in
            // the primary colour once text exists.
            if (string.IsNullOrEmpty(e.NewTextValue))
                myLabel.TextColor = Color.Transparent;
            else
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);

            FinEntryText = e.NewTextValue;
            // A dot puts the previous text back. For example, typing "12." after "12" stores "12"
            // again, and that value flows into the inner entry.
            if (FinEntryText != null && FinEntryText.Contains(".")) FinEntryText = e.OldTextValue;

            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // The length is checked on the raw new text, so pasting "1234567" is stored as
                // "123456".
                if (e.NewTextValue.Length > 6)
                {
                    FinEntryText = e.NewTextValue.Substring(0, 6);
                }

                // Validation runs only for mandatory fields. Input is at most six characters, so
                // the unanchored pattern matches only exactly six digits: "12345" or "12-456"
                // shows the error, "123456" passes.
                if (IsMandatory)
                    if (Regex.IsMatch(FinEntryText, "[0-9]{6}"))
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        // A new message also moves focus to the entry through the FinErrorText
                        // callback, but only when the text differs from the current one.
                        FinErrorText = "IIN should be of 6 digits";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
            }
            else
            {
                // Clearing the field hides the error line but leaves IsValid and the underline
                // colour unchanged.
                ErrorLine.IsVisible = false;
            }
        }

        public string FinLabelText
        {
            get => (string) GetValue(_labelText);
            set => SetValue(_labelText, value);
        }

        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnlablChanged((string) oldValue, (string) newValue);
        }

        private void OnlablChanged(string oldValue, string newValue)
        {
            // An empty or null label is hidden entirely, not just made transparent.
            myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = false;
                return;
            }

            myLabel.IsVisible = true;
        }


        public string FinPlaceholder
        {
            get => (string) GetValue(_placeholder);
            set => SetValue(_placeholder, value);
        }

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnPointSizeChanged((string) oldValue, (string) newValue);
        }

        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }

        public string FinEntryText
        {
            get => (string) GetValue(_EntryText);
            set => SetValue(_EntryText, value);
        }

        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnTextChanged((string) oldValue, (string) newValue);
        }

        private void OnTextChanged(string oldValue, string newValue)
        {
            // This is how trimmed or reverted text from FinEntry_TextChanged reaches the visible
            // field. Setting the same text again does not raise the entry's TextChanged event, so
            // the loop stops.
            finEntry.Text = newValue;
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        public bool IsMandatory
        {
            get => (bool) GetValue(_isMandatory);
            set => SetValue(_isMandatory, value);
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnMandatoryChanged((bool) oldValue, (bool) newValue);
        }

        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // An optional field counts as valid at once. A mandatory one counts as invalid until
            // six digits are typed.
            IsValid = !newValue;
        }

        public Color FinTextColor
        {
            get => (Color) GetValue(_textColor);
            set => SetValue(_textColor, value);
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnTextColor((Color) oldValue, (Color) newValue);
        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }

        public string FinErrorText
        {
            get => (string) GetValue(_errorText);
            set => SetValue(_errorText, value);
        }

        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnerrorChanged((string) oldValue, (string) newValue);
        }

        private void OnerrorChanged(string oldValue, string newValue)
        {
            // Focus goes to the entry on every change of the message, including when it is
            // cleared.
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }

        public bool FinIsValid
        {
            get => (bool) GetValue(_validText);
            set => SetValue(_validText, value);
        }

        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnerrorChanged((bool) oldValue, (bool) newValue);
        }

        private void OnerrorChanged(bool oldValue, bool newValue)
        {
            // True shows the error line. False hides it and clears the message. Clearing a
            // non-empty message runs the string callback, which focuses the entry.
            if (newValue)
            {
                ErrorLine.IsVisible = true;
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }

        public bool FinIsEnabled
        {
            get => (bool) GetValue(_enabledProperty);
            set => SetValue(_enabledProperty, value);
        }

        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnenabledChanged((bool) oldValue, (bool) newValue);
        }

        private void OnenabledChanged(bool oldValue, bool newValue)
        {
            // The inner entry's enabled state follows the bindable value directly.
            if (newValue)
                finEntry.IsEnabled = true;
            else
                finEntry.IsEnabled = false;
        }

        public bool FinFocus
        {
            get => (bool) GetValue(_focusText);
            set => SetValue(_focusText, value);
        }

        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinIINEntry) bindable).OnfocusChanged((bool) oldValue, (bool) newValue);
        }

        private void OnfocusChanged(bool oldValue, bool newValue)
        {
            // Focus follows the bindable value, but it is only applied when FinFocus changes, so
            // setting true twice does not refocus.
            if (newValue)
                finEntry.Focus();
            else
                finEntry.Unfocus();
        }
    }
}
