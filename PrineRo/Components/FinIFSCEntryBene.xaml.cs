/*
 * Wraps a text entry that keeps its content uppercase, caps it at 11 characters and, when
 * mandatory, checks it against a 4-plus-7 character pattern as the user types. Each bindable
 * property has a static callback that casts the bindable back to this view and calls an instance
 * method, which pushes the new value into the named child controls. Typing flows from the entry's
 * TextChanged event into FinEntryText, whose callback writes the uppercased text back into the
 * entry. Validation results land in the plain IsValid property, in FinErrorText and in ErrorLine
 * and ValidationLine.
 */
using System;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class FinIFSCEntryBene : ContentView
    {

        #region Dev Part
        public static readonly BindableProperty _validText = BindableProperty.Create(propertyName: nameof(FinIsValid), returnType: typeof(bool), declaringType: typeof(FinTextEntry), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsValidChanged);
        public bool FinIsValid
        {
            get => (bool)GetValue(_validText);
            set => SetValue(_validText, value);
        }

        public bool IsValid { get; set; }

        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Setting FinIsValid to true shows ErrorLine with a fixed message. The message goes
        /// through FinErrorText, so its own callback also moves focus to the entry and fills
        /// ErrorMessg.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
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

        private static readonly BindableProperty _labelText = BindableProperty.Create(propertyName: nameof(FinLabelText), returnType: typeof(string), declaringType: typeof(FinIFSCEntryBene), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnLabelChanged);
        public string FinLabelText
        {
            get => (string)GetValue(_labelText);
            set => SetValue(_labelText, value);
        }

        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnlablChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// An empty or null label text collapses myLabel so it takes no space. Any other value
        /// shows it.
        /// </summary>
        void OnlablChanged(string oldValue, string newValue)
        {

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
        private static readonly BindableProperty _placeholder = BindableProperty.Create(propertyName: nameof(FinPlaceholder), returnType: typeof(string), declaringType: typeof(FinMmidEntry), defaultValue: "Enter Placeholder", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnPointSizeChanged);
        public string FinPlaceholder
        {
            get => (string)GetValue(_placeholder);
            set => SetValue(_placeholder, value);
        }

        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// The default "Enter Placeholder" never reaches the entry on its own, because a bindable
        /// property's changed callback does not run for its default value. Only an explicit set
        /// copies the text across.
        /// </summary>
        void OnPointSizeChanged(string oldValue, string newValue)
        {
            this.finEntry.Placeholder = newValue;
        }
        private static readonly BindableProperty _EntryText = BindableProperty.Create(propertyName: nameof(FinEntryText), returnType: typeof(string), declaringType: typeof(FinIFSCEntryBene), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnEntryChanged);
        public string FinEntryText
        {
            get => (string)GetValue(_EntryText);
            set => SetValue(_EntryText, value);
        }

        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnTextChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Writing finEntry.Text raises the entry's TextChanged again, and writing FinEntryText
        /// re-enters this callback. The loop settles because neither the entry nor SetValue reports
        /// a change when the new value equals the current one. For example, "abcd" becomes "ABCD",
        /// and the next pass finds "ABCD" already stored. The text color is reset from the shared
        /// FinUPIData setting on every change, which overrides any value set through FinTextColor.
        /// </summary>
        void OnTextChanged(string oldValue, string newValue)
        {
            this.finEntry.Text = newValue?.ToUpper();
            this.FinEntryText = newValue?.ToUpper();
            this.finEntry.TextColor = Color.FromHex(ObvaTro.FinUPIData.EntryTextColor);
        }
        private static readonly BindableProperty _isMandatory = BindableProperty.Create(propertyName: nameof(IsMandatory), returnType: typeof(bool), declaringType: typeof(FinMmidEntry), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);
        public bool IsMandatory
        {
            get => (bool)GetValue(_isMandatory);
            set => SetValue(_isMandatory, value);
        }

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Mandatory fields start out invalid until a matching value is typed, and optional fields
        /// start out valid. IsValid is a plain property, so nothing bound to this view is notified
        /// of the change.
        /// </summary>
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = !newValue;
        }
        private static readonly BindableProperty _textColor = BindableProperty.Create(propertyName: nameof(FinTextColor), returnType: typeof(Color), declaringType: typeof(FinMmidEntry), defaultValue: default(Color), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTextColor);
        public Color FinTextColor
        {
            get => (Color)GetValue(_textColor);
            set => SetValue(_textColor, value);
        }

        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnTextColor((Color)oldValue, (Color)newValue);
        }
        void OnTextColor(Color oldValue, Color newValue)
        {
            this.finEntry.TextColor = newValue;
        }
        private static readonly BindableProperty _errorText = BindableProperty.Create(propertyName: nameof(FinErrorText), returnType: typeof(string), declaringType: typeof(FinIFSCEntryBene), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnErrorChanged);
        public string FinErrorText
        {
            get => (string)GetValue(_errorText);
            set => SetValue(_errorText, value);
        }

        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnerrorChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Every change of the error text, including clearing it to an empty string, calls Focus on
        /// the entry.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            this.finEntry.Focus();
            ErrorMessg.Text = newValue;
        }
        public static readonly BindableProperty _enabledProperty =
          BindableProperty.Create(propertyName: nameof(FinIsEnabled), returnType: typeof(bool), declaringType: typeof(FinIFSCEntryBene),
          defaultValue: true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
        public bool FinIsEnabled
        {
            get => (bool)GetValue(_enabledProperty);
            set => SetValue(_enabledProperty, value);
        }

        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnenabledChanged((bool)oldValue, (bool)newValue);
        }
        void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
            {
                this.finEntry.IsEnabled = true;
            }
            else
            {
                this.finEntry.IsEnabled = false;
            }
        }
        public static readonly BindableProperty _focusText =
          BindableProperty.Create(propertyName: nameof(FinFocus), returnType: typeof(bool), declaringType: typeof(FinIFSCEntryBene),
          defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);
        public bool FinFocus
        {
            get => (bool)GetValue(_focusText);
            set => SetValue(_focusText, value);
        }

        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var content = (FinIFSCEntryBene)bindable;
            content.OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        void OnfocusChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
            {
                this.finEntry.Focus();
            }
            else
            {
                this.finEntry.Unfocus();
            }
        }
        /// <summary>
        /// Only assignment has an effect: each assignment adds one more handler to
        /// finEntry.Completed, and reading the property gives null.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set
            {
                finEntry.Completed += value;
            }
        }

        #endregion
        public FinIFSCEntryBene()
        {
            InitializeComponent();
            // The Chat keyboard is chosen for the entry.
            finEntry.Keyboard = Keyboard.Chat;
            // This subscription is what drives validation. Without it, typed text would never
            // reach FinEntryText or the checks below.
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Runs on every keystroke and also on the programmatic text writes made by OnTextChanged.
        /// For that reason it must stay idempotent for a text that is already uppercase and at most
        /// 11 characters long.
        /// </summary>
        async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stamps the shared static FinUPIData.setOlderDate with the current time on every text
            // change.
            PrineRo.ObvaTro.FinUPIData.setOlderDate = DateTime.Now;
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                // The label's color is made transparent, so it stays in the layout but cannot be
                // seen while the entry is empty. Its visibility is governed separately by
                // FinLabelText.
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(PrineRo.ObvaTro.FinUPIData.PrimaryColor);
            }
            // Assigning FinEntryText sends the text through OnTextChanged, which uppercases it in
            // both the property and the entry before the checks below read FinEntryText.
            FinEntryText = e.NewTextValue;
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // Longer input is cut back to 11 characters. For example, a 12-character paste
                // "ABCD01234567" becomes "ABCD0123456", and that shorter value is written back
                // into the entry through the property callback.
                if (e.NewTextValue.Length > 11)
                {
                    FinEntryText = e.NewTextValue.Substring(0, 11);

                }
                // Optional fields are never pattern-checked. Whatever they hold, IsValid keeps the
                // value set when IsMandatory changed.
                if (IsMandatory == true)
                {
                    // The pattern has fixed counts of 4 then 7 with anchors at both ends, so only
                    // an 11-character value can match. "ABCD0123456" passes, while the
                    // 10-character "ABCD012345" fails and shows the error.
                    if (System.Text.RegularExpressions.Regex.IsMatch(FinEntryText, @"^[A-Z|a-z]{4}([\d]|[A-Z|a-z]){7}$") == true)
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        // Setting this text also focuses the entry and updates ErrorMessg through
                        // the FinErrorText callback, in addition to showing ErrorLine and turning
                        // ValidationLine red.
                        FinErrorText = "Please Enter Valid IFSC Code";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
                }
            }
            else
            {
                // Clearing the field hides the error line, but ValidationLine keeps whatever color
                // it last had. An empty mandatory field counts as invalid.
                ErrorLine.IsVisible = false;
                if (IsMandatory == true) IsValid = false;
            }
        }
    }
}
