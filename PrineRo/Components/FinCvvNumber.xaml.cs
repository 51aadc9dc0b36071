/*
 * A reusable numeric input view for a three-digit code: an Entry with a floating label above it,
 * and an error message and a coloured validation line beneath it. Bindable properties set from
 * outside reach the child views through static callbacks that cast the bindable to this class and
 * call an instance handler. In the other direction, each keystroke runs FinEntry_TextChanged. That
 * handler copies the text into FinEntryText, rejects dots, cuts mandatory input to three
 * characters and sets IsValid and the error visuals. It also writes to static members of
 * FinUPIData, so it shares that state with the rest of the app.
 */
using System;
using System.Text.RegularExpressions;
using PrineRo.ObvaTro;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class FinCvvNumber : ContentView
    {
        #region Properties

        /// <summary>
        /// Registered under the name finDebitText, which matches the CLR property below rather than
        /// this field's name; bindings and styles use the registered name. Its value becomes the
        /// floating label's text.
        /// </summary>
        public static readonly BindableProperty FinCvvText = BindableProperty.Create(
            "finDebitText", typeof(string),
            typeof(FinCvvNumber), "",
            BindingMode.TwoWay,
            propertyChanged: OnDebitTextChanged);
        /// <summary>
        /// The change callback copies the value into the entry's Placeholder and does nothing else.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(
            "FinPlaceholder", typeof(string),
            typeof(FinCvvNumber), "Enter Placeholder",
            BindingMode.TwoWay,
            propertyChanged: OnPointSizeChanged);
        /// <summary>
        /// Two-way text that mirrors the entry: the text handler writes each keystroke here, and
        /// OnTextChanged pushes a value set from outside back into the entry.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(
            "FinEntryText", typeof(string),
            typeof(FinCvvNumber), null,
            BindingMode.TwoWay,
            propertyChanged: OnEntryChanged);
        /// <summary>
        /// When true, the text handler cuts input to three characters and validates it; when false,
        /// no validation runs and IsValid keeps its last value.
        /// </summary>
        public static readonly BindableProperty _isMandatory = BindableProperty.Create(
              "IsMandatory", typeof(bool),
              typeof(FinCvvNumber), false,
              BindingMode.TwoWay,
              propertyChanged: OnMandatoryChanged);
        public static readonly BindableProperty _textColor = BindableProperty.Create(
              "FinTextColor", typeof(Color),
              typeof(FinCvvNumber), new Color(),
              BindingMode.TwoWay,
              propertyChanged: OnTextColor);
        public static readonly BindableProperty _errorText = BindableProperty.Create(
              "FinErrorText", typeof(string),
              typeof(FinCvvNumber), "",
              BindingMode.TwoWay,
              propertyChanged: OnErrorChanged);
        /// <summary>
        /// True shows the error line with a prompt and false hides it; this is separate from the
        /// IsValid property that the text handler sets.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(
              "FinIsValid", typeof(bool),
              typeof(FinCvvNumber), false,
              BindingMode.TwoWay,
              propertyChanged: OnIsValidChanged);
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(
              "FinIsEnabled", typeof(bool),
              typeof(FinCvvNumber), true,
              BindingMode.TwoWay,
              propertyChanged: OnIsEnabledChanged);
        public static readonly BindableProperty _focusText = BindableProperty.Create(
              "FinFocus", typeof(bool),
              typeof(FinCvvNumber), false,
              BindingMode.TwoWay,
              propertyChanged: OnIsFocusChanged);
        /// <summary>
        /// Only a change to false has an effect, which is to hide the error line.
        /// </summary>
        public static readonly BindableProperty _checkedProperty = BindableProperty.Create(
              "FinIsChecked", typeof(bool),
              typeof(FinCvvNumber), true,
              BindingMode.TwoWay,
              propertyChanged: OnIsCheckedChanged);
        public static readonly BindableProperty _visibleProperty = BindableProperty.Create(
            "FinIsVisible", typeof(bool),
            typeof(FinCvvNumber), true,
            BindingMode.TwoWay,
            propertyChanged: OnIsVisibleChanged);

        #endregion

        #region Constructors

        /// <summary>
        /// Plain CLR property, not bindable, so bindings are not notified when it changes; the
        /// three-digit check and OnMandatoryChanged both set it.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Each assignment adds another handler to the entry's Completed event without removing
        /// earlier ones, and reading it always gives null.
        /// </summary>
        public EventHandler CompletedChanged
        {
            set => finEntry.Completed += value;
            get => null;
        }

        public FinCvvNumber()
        {
            InitializeComponent();
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Records the time of each edit in shared static state on FinUPIData.
            FinUPIData.setOlderDate = DateTime.Now;
            // The floating label is hidden by making its colour transparent while the entry is
            // empty, and turns orange once any character is typed.
            if (e.NewTextValue.Length == 0)
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex("#ef6c00");
            }
            // Setting the bindable property fires OnEntryChanged, which writes the same text back
            // into the entry; because the value is unchanged, the entry does not raise TextChanged
            // again.
            FinEntryText = e.NewTextValue;

            // A dot is undone by restoring the previous text; that assignment goes through
            // OnTextChanged into the entry and raises this handler again with the old text.
            if (FinEntryText.Contains("."))
            {
                FinEntryText = e.OldTextValue;
            }
            if (!string.IsNullOrEmpty(FinEntryText))
            {

                if (IsMandatory)
                {
                    // Input longer than three characters is cut to its first three. Typing a
                    // fourth digit after 123 gives 1234, and the text is set back to 123, which
                    // re-enters this handler with a three-character value.
                    if (e.NewTextValue.Length > 3)
                    {
                        FinEntryText = e.NewTextValue.Substring(0, 3);
                    }
                    // The regex test below sets ErrorLine again in every case, so its result
                    // decides what stays visible.
                    if (FinEntryText.Length == 3)
                    {
                        ErrorLine.IsVisible = false;
                    }
                    else
                    {
                        ErrorLine.IsVisible = true;
                    }
                    // Only exactly three digits pass. 12 fails, turns the line red and shows the
                    // error text, while 123 clears the error and sets IsValid to true.
                    // FinEntryText cannot be empty here because the outer check already excludes
                    // that.
                    if (Regex.IsMatch(FinEntryText, "^[0-9]{3}$") || FinEntryText.Length == 0)
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        // Setting the error text also moves focus to the entry through
                        // OnerrorChanged.
                        FinErrorText = "Valid Debit Card No should be 3 digits";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
                }
            }
            else
            {
                // Clearing the field hides the error but leaves ValidationLine's colour and
                // IsValid as they were.
                ErrorLine.IsVisible = false;
            }
        }

        #endregion

        #region Property for Debit card frame

        public string finDebitText
        {
            get => (string)GetValue(FinCvvText);
            set => SetValue(FinCvvText, value);
        }

        static void OnDebitTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).Onlabl1Changed((string)oldValue, (string)newValue);
        }

        void Onlabl1Changed(string oldValue, string newValue)
        {
            // The label is hidden when the text is null or empty and shown otherwise.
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


        #endregion

        #region Property for Entry Box

        public string FinPlaceholder
        {
            get => (string)GetValue(FinPlaceholderProperty);
            set => SetValue(FinPlaceholderProperty, value);
        }

        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }

        public string FinEntryText
        {
            get => (string)GetValue(FinEntryTextProperty);
            set => SetValue(FinEntryTextProperty, value);
        }

        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Runs whenever FinEntryText changes, whether from a binding or from the text handler.
        /// Reassigning FinEntryText with the value it already holds does not run this callback
        /// again. The text colour is reset from the shared hex string in FinUPIData each time,
        /// which replaces any colour set through FinTextColor.
        /// </summary>
        void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }
        public bool IsMandatory
        {
            get => (bool)GetValue(_isMandatory);
            set => SetValue(_isMandatory, value);
        }
        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Copies the new flag into IsValid, so turning mandatory on marks the field valid until
        /// the next edit is checked.
        /// </summary>
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }
        public Color FinTextColor
        {
            get => (Color)GetValue(_textColor);
            set => SetValue(_textColor, value);
        }
        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnTextColor((Color)oldValue, (Color)newValue);

        }
        void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }
        public string FinErrorText
        {
            get => (string)GetValue(_errorText);
            set => SetValue(_errorText, value);
        }
        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Every change of the error text, including clearing it, also requests focus for the
        /// entry.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }
        public bool FinIsValid
        {
            get => (bool)GetValue(_validText);
            set => SetValue(_validText, value);
        }
        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Called for changes of FinIsValid; it sets FinErrorText, which in turn updates the
        /// message label and focuses the entry through the string overload.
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
            get => (bool)GetValue(_enabledProperty);
            set => SetValue(_enabledProperty, value);
        }
        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Passes the flag straight to the entry, so a disabled field still shows its current text
        /// and error state.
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
        public bool FinFocus
        {
            get => (bool)GetValue(_focusText);
            set => SetValue(_focusText, value);
        }
        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// True focuses the entry and false removes focus; setting the same value twice does
        /// nothing, because the callback fires only on a change.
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
        public bool FinIsChecked
        {
            get => (bool)GetValue(_checkedProperty);
            set => SetValue(_checkedProperty, value);
        }
        static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OncheckedChanged((bool)oldValue, (bool)newValue);
        }
        void OncheckedChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                ErrorLine.IsVisible = false;
            }
        }
        public bool FinIsVisible
        {
            get => (bool)GetValue(_visibleProperty);
            set => SetValue(_visibleProperty, value);
        }
        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCvvNumber)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Shows or hides the whole layout; this bindable property is separate from the view's own
        /// IsVisible.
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

        #endregion

    }
}
