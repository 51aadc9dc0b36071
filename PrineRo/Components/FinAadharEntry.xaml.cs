/*
 * Wraps an Entry named finEntry in a reusable view that takes up to twelve digits and checks them
 * as an Aadhaar number. Each bindable property's change callback casts the bindable back to this
 * view and pushes the new value onto a child control: the caption, placeholder, text, colour,
 * error message, enablement, focus or visibility. Typing goes through FinEntry_TextChanged, which
 * undoes dots and over-long input by writing back the old text, then sets the plain IsValid flag
 * and the error line. FinEntryText is two-way, so text set from a binding reaches finEntry and
 * text typed into finEntry reaches the binding.
 */
using PrineRo.Helpers;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinAadharEntry : ContentView
    {
        /// <summary>
        /// Registered under the name FinLabelText and read and written through the FinLabelText
        /// property; a change sets the caption in myLabel.
        /// </summary>
        public static readonly BindableProperty FinCvvText =
BindableProperty.Create("FinLabelText", typeof(string), typeof(FinAadharEntry), "", BindingMode.TwoWay, propertyChanged: OnDebitTextChanged);

        /// <summary>
        /// The default placeholder applies until a binding supplies one, and the callback copies
        /// each new value to finEntry.Placeholder.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create("FinPlaceholder", typeof(string), typeof(FinAadharEntry), "Enter Placeholder", BindingMode.TwoWay, propertyChanged: OnPointSizeChanged);

        /// <summary>
        /// Holds the entry text; its callback writes each new value into finEntry, so the bound
        /// value and the visible text match.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty =
    BindableProperty.Create("FinEntryText", typeof(string), typeof(FinAadharEntry), default(string), BindingMode.TwoWay, propertyChanged: OnEntryChanged);

        /// <summary>
        /// Defaults to false, so an empty field counts as valid until this is set; the callback
        /// recomputes IsValid against the current text.
        /// </summary>
        public static readonly BindableProperty _isMandatory =
                 BindableProperty.Create("IsMandatory", typeof(bool), typeof(FinAadharEntry), false, BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);
        public static readonly BindableProperty _textColor =
                 BindableProperty.Create("FinTextColor", typeof(Color), typeof(FinAadharEntry), default(Color), BindingMode.TwoWay, propertyChanged: OnTextColor);
        public static readonly BindableProperty _errorText =
                 BindableProperty.Create("FinErrorText", typeof(string), typeof(FinAadharEntry), "", BindingMode.TwoWay, propertyChanged: OnErrorChanged);

        /// <summary>
        /// Separate from the plain IsValid property: true here shows the error line with a fixed
        /// prompt, and false hides it and clears the message.
        /// </summary>
        public static readonly BindableProperty _validText =
                 BindableProperty.Create("FinIsValid", typeof(bool), typeof(FinAadharEntry), false, BindingMode.TwoWay, propertyChanged: OnIsValidChanged);

        public static readonly BindableProperty _enabledProperty =
                BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(FinAadharEntry), true, BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
        public static readonly BindableProperty _focusText =
                 BindableProperty.Create("FinFocus", typeof(bool), typeof(FinAadharEntry), false, BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);

        /// <summary>
        /// Only the false case has an effect, which hides the error line; setting it back to true
        /// does not show the line again.
        /// </summary>
        public static readonly BindableProperty _checkedProperty =
                BindableProperty.Create("FinIsChecked", typeof(bool), typeof(FinAadharEntry), true, BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);
        public static readonly BindableProperty _visibleProperty =
               BindableProperty.Create("FinIsVisible", typeof(bool), typeof(FinAadharEntry), true, BindingMode.TwoWay, propertyChanged: OnIsVisibleChanged);

        /// <summary>
        /// A plain CLR flag, not bindable, so bindings get no change notice; read it after editing
        /// or after IsMandatory changes.
        /// </summary>
        public bool IsValid { get; set; }


        /// <summary>
        /// Each set adds the handler to finEntry.Completed, nothing here removes one, and the
        /// getter returns null rather than the handlers.
        /// </summary>
        public EventHandler CompletedChanged { get { return null; } set { finEntry.Completed += value; } }

        public FinAadharEntry()
        {
            InitializeComponent();
            // The numeric keyboard narrows input, but the text handler still rejects dots.
            finEntry.Keyboard = Keyboard.Numeric;
            this.finEntry.TextChanged += FinEntry_TextChanged;
        }

        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Records the time of the latest text change in the shared ObvaTro.FinUPIData state,
            // on every change including those made from code.
            ObvaTro.FinUPIData.setOlderDate = DateTime.Now;
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                // The caption is made transparent rather than invisible, so its space in the
                // layout stays while the field is empty.
                myLabel.TextColor = Color.Transparent;
            }
            else { myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor); }

            // Copying to FinEntryText before the checks lets the bound value follow each
            // keystroke; the two guards below may then replace it with the previous text.
            FinEntryText = e.NewTextValue;

            if (FinEntryText != null && FinEntryText.Contains("."))
            {
                // Writing back the old text goes through OnTextChanged into finEntry.Text, which
                // raises this handler again with the restored value, e.g. '1234' followed by
                // '1234.' returns to '1234'.
                FinEntryText = e.OldTextValue;
            }

            if (string.IsNullOrWhiteSpace(FinEntryText))
            {
                ErrorLine.IsVisible = false;
                // Empty input is valid exactly when the field is optional.
                IsValid = !this.IsMandatory;
            }
            else if (e.NewTextValue.Length > 12)
            {
                // A thirteenth character is undone the same way: with old text '123456789012',
                // typing '3' gives thirteen characters and the field returns to the twelve digits.
                FinEntryText = e.OldTextValue;
            }

            if (this.IsMandatory && !string.IsNullOrWhiteSpace(FinEntryText))
            {
                // Needs exactly twelve digits from start to end, so '12345678901' fails and shows
                // the red line, while '123456789012' passes.
                if (Regex.IsMatch(FinEntryText, "^[0-9]{12}$"))
                {
                    ErrorLine.IsVisible = false;
                    ValidationLine.BackgroundColor = Color.Transparent;
                    IsValid = true;
                }
                else
                {
                    ErrorLine.IsVisible = true;
                    // Setting the message also runs OnerrorChanged(string), which moves focus into
                    // finEntry.
                    FinErrorText = "Aadhaar should be of 12 digit";
                    ValidationLine.BackgroundColor = Color.Red;
                    IsValid = false;
                }
            }
            else
            {
                // Optional fields and empty text never show the error line here; for non-empty
                // optional input IsValid is left as it was.
                ErrorLine.IsVisible = false;
            }
        }

        public string FinLabelText
        {
            get { return (string)GetValue(FinCvvText); }
            set { SetValue(FinCvvText, value); }
        }

        static void OnDebitTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).Onlabl1Changed((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Hides the caption entirely when the label text is null or empty, and otherwise shows it
        /// with the new text.
        /// </summary>
        private void Onlabl1Changed(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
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
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }
        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        private void OnPointSizeChanged(string oldValue, string newValue)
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
            ((FinAadharEntry)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }
        private void OnTextChanged(string oldValue, string newValue)
        {
            // Setting the same value again on the next line leaves the bindable value unchanged,
            // so the property-changed callback does not run again.
            finEntry.Text = newValue;
            this.FinEntryText = newValue;

        }
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }
        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // Recomputes validity when the requirement flips: optional is always valid and
            // mandatory needs twelve digits, e.g. turning it on with text '1234' or null text
            // makes IsValid false.
            this.IsValid = !newValue || (FinEntryText != null && Regex.IsMatch(FinEntryText, "^[0-9]{12}$"));
        }
        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }
        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        }
        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }
        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }
        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            // Every change of the error text, including clearing it, pulls focus into the entry.
            this.finEntry.Focus();
        }
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }
        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Setting FinErrorText in either branch also goes through the string callback, so finEntry
        /// is focused whenever the message actually changes.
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
        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }
        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
        }
        private void OnenabledChanged(bool oldValue, bool newValue)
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
        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }
        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Lets a binding drive focus: true focuses finEntry and false removes focus from it.
        /// </summary>
        private void OnfocusChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                finEntry.Focus();
            }
            else
                finEntry.Unfocus();
        }


        public bool FinIsChecked
        {
            get { return (bool)GetValue(_checkedProperty); }
            set { SetValue(_checkedProperty, value); }
        }
        static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OncheckedChanged((bool)oldValue, (bool)newValue);
        }
        private void OncheckedChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                ErrorLine.IsVisible = false;
            }
        }

        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }
        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAadharEntry)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Shows or hides MainStack rather than this ContentView itself, so the view's own
        /// IsVisible is left untouched.
        /// </summary>
        private void OnvisibleChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                MainStack.IsVisible = true;
            }
            else { MainStack.IsVisible = false; }
        }
    }
}
