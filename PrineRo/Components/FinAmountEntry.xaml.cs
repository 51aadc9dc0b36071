/*
 * A reusable amount-entry control that wraps an inner entry (finEntry) with a label, an error line
 * and an error message, and exposes its settings as two-way bindable properties. Each bindable
 * property pairs a static callback, which casts the bindable back to this control, with an
 * instance handler that pushes the new value onto the child views. Typed text flows from
 * finEntry's TextChanged handler into FinEntryText, whose callback writes it back to finEntry, so
 * any trimming done in the handler shows up in the box. FinIsValid drives the error display by
 * setting FinErrorText, which then updates the message and focuses the entry.
 */
using PrineRo.ObvaTro;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class FinAmountEntry : ContentView
    {
        /// <summary>
        /// Plain flag, not bindable; in this class it is set only when IsMandatory changes, and it
        /// takes the same value.
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// The getter gives null, and each assignment adds the handler to finEntry.Completed, so
        /// assigning twice subscribes twice.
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

        /// <summary>
        /// Child views from the XAML exist only after InitializeComponent, so the keyboard and the
        /// handler are attached after it.
        /// </summary>
        public FinAmountEntry()
        {
            InitializeComponent();
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Runs on each keystroke and on each change to finEntry.Text made in code, including those
        /// that this handler and OnTextChanged cause.
        /// </summary>
        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stamps FinUPIData.setOlderDate with the current time on every text change, empty
            // text included.
            FinUPIData.setOlderDate = DateTime.Now;
            // The label keeps its place but turns transparent while the box is empty, and it takes
            // the primary color as soon as there is text.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            { myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor); }



            // Copies the raw text into the bindable property; its callback writes the same text
            // back to finEntry, and the round trip stops there because the value does not change
            // again.
            FinEntryText = e.NewTextValue;

            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // Trimming and the symbol check run only for mandatory fields whose text fails the
                // pattern; for other fields the text passes through unchanged.
                if (IsMandatory && !Regex.IsMatch(FinEntryText, "^[0 - 9]*\\.[0-9]{2}$"))
                {
                    // Keeps at most two digits after the first dot: for "12.345" the dot is at
                    // index 2 and the length 6 exceeds 5, so the text becomes "12.34".
                    if (FinEntryText.Contains(".") && FinEntryText.Length > FinEntryText.IndexOf(".") + 3)
                    {
                        // Assigning the bindable property rather than finEntry.Text makes
                        // OnTextChanged push the shortened text into the box, which raises
                        // TextChanged again with "12.34", and that text needs no further trimming.
                        FinEntryText = FinEntryText.Substring(0, FinEntryText.IndexOf(".") + 3);
                    }
                    // A lone rupee sign becomes the sign plus a space; the TextChanged raised
                    // again then sees "₹ ", which no longer matches, so this does not repeat.
                    if (Regex.IsMatch(FinEntryText, "^(₹)$"))
                    {
                        finEntry.Text = "₹ ";
                        return;
                    }
                }
            }
            else
            {
                // Empty text clears the error line and the secondary entry whatever IsMandatory
                // is.
                ErrorLine.IsVisible = false;
                secondfinEntry.Text = string.Empty;
            }
        }

        // Properties
        #region Properties

        public static readonly BindableProperty _labelText =
           BindableProperty.Create("FinLabelText", typeof(string),
               typeof(FinAmountEntry), string.Empty, BindingMode.TwoWay,
               null, OnLabelChanged, null, null, null);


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
            ((FinAmountEntry)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Visibility follows whether label text exists, separately from the color that
        /// FinEntry_TextChanged sets from the typed text.
        /// </summary>
        private void OnlablChanged(string oldValue, string newValue)
        {

            myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = false;
            }
            else { myLabel.IsVisible = true; }





        }

        /// <summary>
        /// Placeholder for finEntry; OnPointSizeChanged copies it over whenever the bound value
        /// changes.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty =
           BindableProperty.Create("FinPlaceholder", typeof(string),
               typeof(FinAmountEntry), "Enter Placeholder", BindingMode.TwoWay,
               null, OnPointSizeChanged, null, null, null);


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
            ((FinAmountEntry)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }

        /// <summary>
        /// Two-way text of the control, null by default; bindings see the typed text once
        /// FinEntry_TextChanged copies it in.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty =
        BindableProperty.Create("FinEntryText", typeof(string),
            typeof(FinAmountEntry), null, BindingMode.TwoWay,
            null, OnEntryChanged, null, null, null);


        public string FinEntryText
        {
            get
            {
                return (string)GetValue(FinEntryTextProperty);
            }
            set
            {
                SetValue(FinEntryTextProperty, value);
            }
        }


        /// <summary>
        /// Static callback required by BindableProperty.Create; the cast holds because the property
        /// is registered on FinAmountEntry.
        /// </summary>
        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAmountEntry)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Lets a value bound from outside appear in finEntry, which then raises TextChanged and
        /// runs the same trimming as typing.
        /// </summary>
        private void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            // The property already holds newValue here, so this assignment leaves it unchanged and
            // raises no further callback.
            FinEntryText = newValue;
        }


        /// <summary>
        /// Default false, so no trimming happens until IsMandatory is set to true.
        /// </summary>
        public static readonly BindableProperty _isMandatory =
                BindableProperty.Create("IsMandatory", typeof(bool),
                    typeof(FinAmountEntry), false, BindingMode.TwoWay,
                    null, OnMandatoryChanged, null, null, null);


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
            ((FinAmountEntry)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Copies the mandatory flag into the plain IsValid property.
        /// </summary>
        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }





        /// <summary>
        /// Text color of finEntry, applied by OnTextColor on each change.
        /// </summary>
        public static readonly BindableProperty _textColor =
              BindableProperty.Create("FinTextColor", typeof(Color),
                  typeof(FinAmountEntry), new Color(), BindingMode.TwoWay,
                  null, OnTextColor, null, null, null);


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
            ((FinAmountEntry)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }

        public static readonly BindableProperty _errorText =
                BindableProperty.Create("FinErrorText", typeof(string),
                    typeof(FinAmountEntry), "", BindingMode.TwoWay,
                    null, OnErrorChanged, null, null, null);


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
            ((FinAmountEntry)bindable).OnerrorChanged((string)oldValue, (string)newValue);

        }

        /// <summary>
        /// Every change to the message also focuses finEntry, so clearing the error through
        /// FinIsValid moves focus too.
        /// </summary>
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }


        // IsValid Property


        public static readonly BindableProperty _validText =
        BindableProperty.Create("FinIsValid", typeof(bool),
            typeof(FinAmountEntry), false, BindingMode.TwoWay,
            null, OnIsValidChanged, null, null, null);


        /// <summary>
        /// Setting true shows the error line with a fixed message; false hides it and clears the
        /// message.
        /// </summary>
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
            ((FinAmountEntry)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Public, unlike the other handlers; it shares the name OnerrorChanged with the string
        /// overload and is chosen by its bool parameters.
        /// </summary>
        public void OnerrorChanged(bool oldValue, bool newValue)
        {


            if (newValue)
            {
                ErrorLine.IsVisible = true;

                // Goes through FinErrorText so that OnErrorChanged updates ErrorMessg and focuses
                // the entry; setting the same message again triggers nothing, since the value is
                // unchanged.
                FinErrorText = "Please Enter Something";
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }




        /// <summary>
        /// Default true; false disables only finEntry and leaves the label and error line as they
        /// are.
        /// </summary>
        public static readonly BindableProperty _enabledProperty =
         BindableProperty.Create("FinIsEnabled", typeof(bool),
             typeof(FinAmountEntry), true, BindingMode.TwoWay,
             null, OnIsEnabledChanged, null, null, null);


        public bool FinIsEnabled
        {
            get
            {
                return (bool)GetValue(_enabledProperty);
            }
            set
            {
                SetValue(_enabledProperty, value);
            }
        }


        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAmountEntry)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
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

        // IsFocus Property



        public static readonly BindableProperty _focusText =
        BindableProperty.Create("FinFocus", typeof(bool),
            typeof(FinAmountEntry), false, BindingMode.TwoWay,
            null, OnIsFocusChanged, null, null, null);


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
            ((FinAmountEntry)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// The callback fires only when the value changes, so setting FinFocus to true while it is
        /// already true does not refocus; it has to go false first.
        /// </summary>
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


        // IsChecked Property


        public static readonly BindableProperty _checkedProperty =
           BindableProperty.Create("FinIsChecked", typeof(bool),
               typeof(FinAmountEntry), true, BindingMode.TwoWay,
               null, OnIsCheckedChanged, null, null, null);


        public bool FinIsChecked
        {
            get
            {
                return (bool)GetValue(_checkedProperty);
            }
            set
            {
                SetValue(_checkedProperty, value);
            }
        }


        private static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAmountEntry)bindable).OncheckedChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Only unchecking has an effect, which is to hide the error line; checking again does not
        /// show it.
        /// </summary>
        private void OncheckedChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                ErrorLine.IsVisible = false;
            }
        }


        // IsVisible Property



        public static readonly BindableProperty _visibleProperty =
          BindableProperty.Create("FinIsVisible", typeof(bool),
              typeof(FinAmountEntry), true, BindingMode.TwoWay,
              null, OnIsVisibleChanged, null, null, null);


        public bool FinIsVisible
        {
            get
            {
                return (bool)GetValue(_visibleProperty);
            }
            set
            {
                SetValue(_visibleProperty, value);
            }
        }


        private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinAmountEntry)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Hides or shows the MainStack layout rather than the control itself, so the control's own
        /// IsVisible is left untouched.
        /// </summary>
        private void OnvisibleChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.MainStack.IsVisible = true;
            }
            else
            {
                this.MainStack.IsVisible = false;
            }
        }




        #endregion
    }
}
