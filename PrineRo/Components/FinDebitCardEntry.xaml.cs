/*
 * Wraps an Entry into a debit-card field that holds the last six digits of a card, mirroring its
 * text through the two-way FinEntryText property and showing a red validation line and an error
 * label. Each keystroke goes to FinEntry_TextChanged, which rejects text containing a dot, cuts
 * mandatory input to six characters and sets IsValid. Writing FinEntryText goes through
 * OnTextChanged back into the inner Entry, which raises TextChanged again, so the handler runs
 * twice per correction. The other bindable properties each forward one value to a child view
 * (placeholder, colour, enabled state, focus, visibility, error text).
 */
using System;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using Xamarin.Forms;

using System.Text.RegularExpressions;

namespace PrineRo.Components
{
    public partial class FinDebitCardEntry : ContentView
    {

        /// <summary>
        /// Plain property, not bindable, so bindings are not notified when it changes. It is set by
        /// IsMandatory changes and by mandatory validation in FinEntry_TextChanged.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Assigning a handler subscribes it to the inner Entry's Completed event; each assignment
        /// adds another subscription.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get
            {
                return null;
            }
            set
            {
                finEntry.Completed += value;
            }
        }
        public FinDebitCardEntry()
        {
            InitializeComponent();
            // Numeric keyboards can still offer a decimal point, which is why FinEntry_TextChanged
            // reverts any text containing ".".
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.TextChanged += FinEntry_TextChanged;

        }

        /// <summary>
        /// Checks run only on non-empty text without a dot and only when IsMandatory is true. For
        /// example, typing "1234567" makes FinEntryText "123456", which is pushed back into the
        /// Entry, and the second pass sees six digits and sets IsValid true. Typing "12a" shows the
        /// error and sets IsValid false.
        /// </summary>
        private async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stores the time of the latest edit in the shared FinUPIData.setOlderDate on every
            // change, valid or not.
            FinUPIData.setOlderDate = DateTime.Now;
            // Assigning FinEntryText runs OnTextChanged, which writes the same value back to
            // finEntry.Text.
            FinEntryText = e.NewTextValue;
            if (FinEntryText == null || !FinEntryText.Contains("."))
            {
                if (!string.IsNullOrEmpty(FinEntryText))
                {
                    if (IsMandatory)
                    {
                        // Reads e.NewTextValue rather than FinEntryText, so the cut is based on
                        // what the user typed.
                        if (e.NewTextValue.Length > 6)
                        {
                            FinEntryText = e.NewTextValue.Substring(0, 6);
                        }
                        if (Regex.IsMatch(FinEntryText, @"^[0-9]{6}$") || FinEntryText.Length == 0)
                        {
                            ErrorLine.IsVisible = false;
                            ValidationLine.BackgroundColor = Color.Transparent;
                            IsValid = true;
                        }
                        else
                        {
                            // Setting the error text also runs OnerrorChanged(string), which moves
                            // focus back to the Entry.
                            FinErrorText = "Please enter last 6 digit of debit card number";
                            ErrorLine.IsVisible = true;
                            ValidationLine.BackgroundColor = Color.Red;
                            IsValid = false;
                        }
                    }

                }
                else
                {
                    // Emptying the field hides the error line but leaves IsValid and the red line
                    // colour as they were.
                    ErrorLine.IsVisible = false;
                }
            }
            else
            {
                // A dot entry is undone by restoring the previous text; for example, "12" followed
                // by "12." goes back to "12". On a first edit with no previous value, the text is
                // cleared.
                if (e.OldTextValue != null)
                {
                    FinEntryText = e.OldTextValue;
                }
                else
                {
                    FinEntryText = "";
                }
            }




        }
        #region Bindable properties

        /// <summary>
        /// Bound under the name "finDebitText"; its value becomes the text of myLabel.
        /// </summary>
        public static readonly BindableProperty FinDebitText =
           BindableProperty.Create("finDebitText", typeof(string), typeof(FinDebitCardEntry), "", BindingMode.TwoWay, propertyChanged: OnDebitTextChanged);

        public string finDebitText
        {
            get { return (string)GetValue(FinDebitText); }
            set { SetValue(FinDebitText, value); }
        }

        private static void OnDebitTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.Onlabl1Changed((string)oldValue, (string)newValue);

        }

        /// <summary>
        /// The label is shown only when it has text, so an empty or null value hides it.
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
        /// <summary>
        /// Defaults to "Enter Placeholder". Xamarin does not invoke propertyChanged for a default
        /// value, so the Entry only picks up the placeholder once a value is set.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty =
            BindableProperty.Create("FinPlaceholder", typeof(string), typeof(FinDebitCardEntry), "Enter Placeholder", BindingMode.TwoWay, propertyChanged: OnPointSizeChanged);

        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }

        /// <summary>
        /// The static callback passes the new value on to the instance overload of the same name,
        /// which sets the Entry placeholder.
        /// </summary>
        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnPointSizeChanged((string)oldValue, (string)newValue);

        }

        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;

        }

        /// <summary>
        /// Two-way mirror of the Entry text with a null default, which is why FinEntry_TextChanged
        /// guards against null.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty =
           BindableProperty.Create("FinEntryText", typeof(string), typeof(FinDebitCardEntry), null, BindingMode.TwoWay, null, propertyChanged: OnEntryChanged);



        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }




        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {

            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnTextChanged((string)oldValue, (string)newValue);

        }

        /// <summary>
        /// After every text change, the text colour is reset from the hex string
        /// FinUPIData.EntryTextColor. This overrides any colour set through FinTextColor, so
        /// FinTextColor only lasts until the next change.
        /// </summary>
        private void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        /// <summary>
        /// Bound under the name "IsMandatory". Its change handler sets IsValid to the opposite, so
        /// making the field mandatory starts it invalid until six digits are entered.
        /// </summary>
        public static readonly BindableProperty _isMandatory =
            BindableProperty.Create("IsMandatory", typeof(bool), typeof(FinDebitCardEntry), false, BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);

        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnMandatoryChanged((bool)oldValue, (bool)newValue);

        }

        /// <summary>
        /// A field that is not mandatory is treated as valid without its text being checked.
        /// </summary>
        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = !newValue;
        }

        /// <summary>
        /// The default is default(Color), and the handler applies any set colour directly to the
        /// Entry.
        /// </summary>
        public static readonly BindableProperty _textColor =
           BindableProperty.Create("FinTextColor", typeof(Color), typeof(FinDebitCardEntry), default(Color), BindingMode.TwoWay, propertyChanged: OnTextColor);

        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnTextColor((Color)oldValue, (Color)newValue);

        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }

        /// <summary>
        /// Setting this property updates ErrorMessg and focuses the Entry. It does not show
        /// ErrorLine, so callers must also make ErrorLine visible.
        /// </summary>
        public static readonly BindableProperty _errorText =
           BindableProperty.Create("FinErrorText", typeof(string), typeof(FinDebitCardEntry), "", BindingMode.TwoWay, propertyChanged: OnErrorChanged);

        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }

        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnerrorChanged((string)oldValue, (string)newValue);

        }

        /// <summary>
        /// Focus is requested on every change, including when the text is cleared to "".
        /// </summary>
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }

        /// <summary>
        /// When true, this shows the error line with a generic message; when false, it hides the
        /// line and clears the message. Either way, the FinErrorText assignment focuses the Entry.
        /// </summary>
        public static readonly BindableProperty _validText =
           BindableProperty.Create("FinIsValid", typeof(bool), typeof(FinDebitCardEntry), false, BindingMode.TwoWay, propertyChanged: OnIsValidChanged);

        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }

        /// <summary>
        /// Routes to the bool overload of OnerrorChanged, not the string one used by FinErrorText.
        /// </summary>
        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnerrorChanged((bool)oldValue, (bool)newValue);

        }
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

        /// <summary>
        /// Defaults to true, so the Entry stays enabled unless this is bound to false.
        /// </summary>
        public static readonly BindableProperty _enabledProperty =
           BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(FinDebitCardEntry), true, BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);

        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }

        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnenabledChanged((bool)oldValue, (bool)newValue);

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

        /// <summary>
        /// True calls Focus and false calls Unfocus on the inner Entry. Because the default is
        /// false and Xamarin skips callbacks for defaults, nothing happens until a value is set.
        /// </summary>
        public static readonly BindableProperty _focusText =
           BindableProperty.Create("FinFocus", typeof(bool), typeof(FinDebitCardEntry), false, BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);

        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }

        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {

            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        private void OnfocusChanged(bool oldValue, bool newValue)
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

        /// <summary>
        /// Only false has an effect: it hides the error line without touching IsValid or the line
        /// colour. True changes nothing.
        /// </summary>
        public static readonly BindableProperty _checkedProperty =
           BindableProperty.Create("FinIsChecked", typeof(bool), typeof(FinDebitCardEntry), true, BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);

        public bool FinIsChecked
        {
            get { return (bool)GetValue(_checkedProperty); }
            set { SetValue(_checkedProperty, value); }
        }

        private static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OncheckedChanged((bool)oldValue, (bool)newValue);
        }

        private void OncheckedChanged(bool oldValue, bool newValue)
        {
            if (newValue == false)
            {
                ErrorLine.IsVisible = false;
            }
        }


        /// <summary>
        /// Toggles MainStack, the container of the control's children, rather than the
        /// ContentView's own IsVisible.
        /// </summary>
        public static readonly BindableProperty _visibleProperty =
           BindableProperty.Create("FinIsVisible", typeof(bool), typeof(FinDebitCardEntry), true, BindingMode.TwoWay, propertyChanged: OnIsVisibleChanged);

        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }

        private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var raiseImage = bindable as FinDebitCardEntry;
            raiseImage.OnvisibleChanged((bool)oldValue, (bool)newValue);

        }

        private void OnvisibleChanged(bool oldValue, bool newValue)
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
