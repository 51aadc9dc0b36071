/*
 * Wraps a single Entry as an email input with a floating label, an error line and a validation
 * underline, and exposes each setting as a two-way bindable property. Each property's static
 * callback casts the bindable back to this view and calls an instance overload, which pushes the
 * new value onto the inner controls. Typing flows the other way. The Entry's TextChanged handler
 * copies the text into FinEntryText and recolours the label. For mandatory fields it also checks
 * the text against an email pattern and updates IsValid and the error display. Focus and unfocus
 * of the Entry are raised again as this view's own events.
 */
using System;
using System.Text.RegularExpressions;
using PrineRo.ObvaTro;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinEmailEntry : ContentView
    {

        /// <summary>
        /// Bindable property callbacks run only when a value actually changes, so the defaults
        /// given here are never pushed onto the inner controls; they apply only once something
        /// assigns a different value.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create("FinLabelText", typeof(string), typeof(FinEmailEntry), "", BindingMode.TwoWay, propertyChanged: OnLabelChanged);
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create("FinPlaceholder", typeof(string), typeof(FinEmailEntry), "Enter Placeholder", BindingMode.TwoWay, propertyChanged: OnPointSizeChanged);
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create("FinEntryText", typeof(string), typeof(FinEmailEntry), null, BindingMode.TwoWay, propertyChanged: OnEntryChanged);
        public static readonly BindableProperty _isMandatory = BindableProperty.Create("IsMandatory", typeof(bool), typeof(FinEmailEntry), false, BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);
        public static readonly BindableProperty _textColor = BindableProperty.Create("FinTextColor", typeof(Color), typeof(FinEmailEntry), default(Color), BindingMode.TwoWay, propertyChanged: OnTextColor);
        public static readonly BindableProperty _errorText = BindableProperty.Create("FinErrorText", typeof(string), typeof(FinEmailEntry), "", BindingMode.TwoWay, propertyChanged: OnErrorChanged);
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(FinEmailEntry), true, BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
        public static readonly BindableProperty _validText = BindableProperty.Create("FinIsValid", typeof(bool), typeof(FinEmailEntry), false, BindingMode.TwoWay, propertyChanged: OnIsValidChanged);
        public static readonly BindableProperty _focusText = BindableProperty.Create("FinFocus", typeof(bool), typeof(FinEmailEntry), false, BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);

        /// <summary>
        /// Plain property with no change notification; it is written by the text handler and by
        /// IsMandatory changes.
        /// </summary>
        public bool IsValid { get; set; } = false;

        public event EventHandler FinTextUnFocussed;

        public event EventHandler FinEntryTextFocused;

        /// <summary>
        /// Assigning a handler subscribes it to the inner Entry's Completed event. Each assignment
        /// adds another subscription, and the getter returns null, so a handler cannot be read back
        /// or removed through this property.
        /// </summary>
        public EventHandler CompletedChanged
        {
            set => finEntry.Completed += value;
            get => null;
        }

        /// <summary>
        /// Same pattern as CompletedChanged, forwarding to the inner Entry's Unfocused event.
        /// </summary>
        public EventHandler<FocusEventArgs> UnFocused
        {
            set => finEntry.Unfocused += value;
            get => null;
        }


        public FinEmailEntry()
        {
            InitializeComponent();
            // Handlers are wired after InitializeComponent because finEntry exists only once the
            // XAML has loaded.
            finEntry.Keyboard = Keyboard.Email;
            finEntry.TextChanged += FinEntry_TextChanged;
            finEntry.Unfocused += FinEntry_Unfocused;
            finEntry.Focused += FinEntry_Focused;
        }

        private void FinEntry_Focused(object sender, FocusEventArgs e)
        {
            // Raised with the inner Entry as sender, not this view.
            FinEntryTextFocused?.Invoke(sender, e);
        }

        private void FinEntry_Unfocused(object sender, FocusEventArgs e)
        {
            FinTextUnFocussed?.Invoke(sender, e);
        }

        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Records the time of each text change in shared static state on FinUPIData.
            FinUPIData.setOlderDate = DateTime.Now;

            // Writing the bindable property runs OnTextChanged, which writes the same string back
            // to finEntry.Text and FinEntryText. Because neither value differs, no further change
            // fires and the cycle stops.
            FinEntryText = e.NewTextValue;

            // The label turns transparent rather than hidden while the field is empty, so its
            // layout space stays reserved.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
            }

            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // Non-mandatory fields are never pattern-checked, and their IsValid keeps whatever
                // value it had.
                if (IsMandatory)
                {
                    // The pattern needs one or more letters, digits, underscores, hyphens or dots
                    // on each side of a single @. For example, "a.b@x-y" passes, while "a@b@c" and
                    // "ab@" fail.
                    if (Regex.IsMatch(FinEntryText, "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z0-9_\\-\\.]+)$") || FinEntryText.Length == 0)
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        ErrorLine.IsVisible = true;
                        // Setting FinErrorText runs the string overload of OnerrorChanged, which
                        // shows the message and focuses the Entry. It fires only when the text
                        // differs, so repeated invalid keystrokes do not run it again.
                        FinErrorText = "Please Enter Valid Id";
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
                }
                else
                {
                    ErrorLine.IsVisible = false;
                }
            }
            else
            {
                ErrorLine.IsVisible = false;
                // Clearing a mandatory field makes it invalid but hides the error line rather than
                // showing a message.
                if (IsMandatory)
                    IsValid = false;
            }

        }


        public string FinLabelText
        {
            get => (string)GetValue(_labelText);
            set => SetValue(_labelText, value);
        }


        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Every property below follows this pattern: cast the owner and delegate to an
            // instance overload with typed values.
            var thisType = (FinEmailEntry)bindable;
            thisType.OnlablChanged((string)oldValue, (string)newValue);
        }

        private void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            // A null or empty label hides myLabel entirely.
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
            get => (string)GetValue(FinPlaceholderProperty);
            set => SetValue(FinPlaceholderProperty, value);
        }


        /// <summary>
        /// Callback for FinPlaceholder; it copies the value into finEntry.Placeholder.
        /// </summary>
        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            thisType.OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }


        public string FinEntryText
        {
            get => (string)GetValue(FinEntryTextProperty);
            set => SetValue(FinEntryTextProperty, value);
        }


        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            thisType.OnTextChanged((string)oldValue, (string)newValue);
        }

        private void OnTextChanged(string oldValue, string newValue)
        {
            // Assigning finEntry.Text raises FinEntry_TextChanged when the value differs. So
            // setting FinEntryText from code or a binding also runs the label colouring and
            // validation.
            finEntry.Text = newValue;
            FinEntryText = newValue;
        }


        public bool IsMandatory
        {
            get => (bool)GetValue(_isMandatory);
            set => SetValue(_isMandatory, value);
        }


        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            thisType.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // A mandatory field starts invalid until valid text is typed; switching back to
            // optional marks it valid.
            IsValid = !newValue;
        }

        public Color FinTextColor
        {
            get => (Color)GetValue(_textColor);
            set => SetValue(_textColor, value);
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            thisType.OnTextColor((Color)oldValue, (Color)newValue);
        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }


        public string FinErrorText
        {
            get => (string)GetValue(_errorText);
            set => SetValue(_errorText, value);
        }


        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            thisType.OnerrorChanged((string)oldValue, (string)newValue);
        }

        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            // Each change of error text, including clearing it, moves keyboard focus into the
            // Entry.
            finEntry.Focus();
        }


        public bool FinIsEnabled
        {
            get => (bool)GetValue(_enabledProperty);
            set => SetValue(_enabledProperty, value);
        }


        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            thisType.OnenabledChanged((bool)oldValue, (bool)newValue);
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


        public bool FinIsValid
        {
            get => (bool)GetValue(_validText);
            set => SetValue(_validText, value);
        }


        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            // FinIsValid changes go to the bool overload of OnerrorChanged.
            thisType.OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        private void OnerrorChanged(bool oldValue, bool newValue)
        {
            // A true value shows the error line with a fixed prompt, and false hides it and clears
            // the text. Either branch also moves focus through the error-text callback when the
            // message actually changes.
            if (newValue)
            {
                ErrorLine.IsVisible = true;
                FinErrorText = "Please Enter Email_Id";
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }

        public bool FinFocus
        {
            get => (bool)GetValue(_focusText);
            set => SetValue(_focusText, value);
        }


        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisType = (FinEmailEntry)bindable;
            thisType.OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        private void OnfocusChanged(bool oldValue, bool newValue)
        {
            // True focuses the Entry and false unfocuses it. Because the callback fires only on
            // change, setting true twice focuses once.
            if (newValue)
            {
                finEntry.Focus();
            }
            else
            {
                finEntry.Unfocus();
            }
        }
    }
}
