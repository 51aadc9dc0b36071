/*
 * A numeric phone-style text box with an optional label, placeholder and error line, which checks
 * its entry as the user types. Each keystroke runs FinEntry_TextChanged, which copies the Entry
 * text into the bindable FinEntryText, rolls back a typed dot, and cuts the text to 10 characters.
 * Writing FinEntryText fires OnTextChanged, which writes the value back into finEntry and so
 * raises TextChanged again with the corrected text. When IsMandatory is set, the same handler sets
 * IsValid and shows or hides the error line and red underline. Each bindable property forwards its
 * value to one child control through a static callback.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.ObvaTro;

namespace PrineRo.Components
{
    public partial class FinRegisterMobileEntry : ContentView
    {
        /// <summary>
        /// Set by the typing check and by OnMandatoryChanged; it is a plain property, so bindings
        /// are not told when it changes.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Acts as a write-only hook: the getter always returns null, and each assignment adds one
        /// more handler to finEntry.Completed, none of which is ever removed.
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


        public FinRegisterMobileEntry()
        {
            InitializeComponent();
            // Starting colour comes from shared app data; FinTextColor or any change to
            // FinEntryText overrides it later.
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.TextChanged += FinEntry_TextChanged;
        }


        /// <summary>
        /// Runs on every edit, including the edits that OnTextChanged makes when FinEntryText is
        /// written back into finEntry.
        /// </summary>
        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Updates a shared timestamp on every keystroke, so other code reading
            // FinUPIData.setOlderDate sees the most recent input.
            FinUPIData.setOlderDate = DateTime.Now;
            FinEntryText = e.NewTextValue;
            // A numeric keyboard can still offer a decimal point, so any text holding "." is
            // replaced by the text as it was before this edit.
            if (FinEntryText != null && FinEntryText.Contains("."))
            {
                FinEntryText = e.OldTextValue;
            }
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // Cuts the raw new text to 10 characters: typing an 11th digit after "9876543210"
                // leaves "9876543210", and the write-back fires TextChanged once more with 10
                // characters.
                if (e.NewTextValue.Length > 10)
                {
                    FinEntryText = e.NewTextValue.Substring(0, 10);
                }
                // The check below runs only for mandatory fields; otherwise IsValid keeps the
                // value OnMandatoryChanged gave it.
                if (IsMandatory)
                {
                    // Text made only of spaces counts as valid here and clears the error.
                    if (String.IsNullOrWhiteSpace(FinEntryText))
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                        return;
                    }
                    else if (!Regex.IsMatch(FinEntryText, "[0-9]{10}"))
                    {
                        // The pattern has no anchors, but the text is at most 10 characters long,
                        // so it matches only 10 digits: "98765" shows the error and "9876543210"
                        // clears it.
                        ErrorLine.IsVisible = true;// Error in line visible
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
                    else
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                }
            }
            else
            {
                // Empty text only hides the error line; IsValid and the underline colour keep
                // their last state.
                ErrorLine.IsVisible = false;
            }
        }
        #region Bindable Properties
        /// <summary>
        /// The label text; OnlablChanged hides myLabel while the text is null or empty, so no blank
        /// row is left.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create(
            propertyName: "FinLabelText",
            returnType: typeof(string),
            declaringType: typeof(FinRegisterMobileEntry),
            defaultValue: "",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnLabelChanged
            );
        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }
        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnlablChanged((string)oldValue, (string)newValue);
        }
        private void OnlablChanged(string oldValue, string newValue)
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
        /// Placeholder shown in finEntry; the callback copies each new value across.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(
            propertyName: "FinPlaceholder",
            returnType: typeof(string),
            declaringType: typeof(FinRegisterMobileEntry),
            defaultValue: "Enter Placeholder",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnPointSizeChanged
            );
        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }
        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }


        /// <summary>
        /// Two-way text of the control; setting it from a binding writes into finEntry, which then
        /// runs the typing check.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(
            propertyName: "FinEntryText",
            returnType: typeof(string),
            declaringType: typeof(FinRegisterMobileEntry),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnEntryChanged
            );
        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }
        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnTextChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Writing FinEntryText again with the same value does not call this callback again, since
        /// a bindable property fires only when its value changes.
        /// </summary>
        private void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
            // Every text change, typed or bound, switches the entry to this fixed hex colour,
            // overriding the constructor colour and FinTextColor.
            finEntry.TextColor = Color.FromHex("#cf1d52");
        }


        /// <summary>
        /// Mandatory flag; changing it resets IsValid before any text is checked.
        /// </summary>
        public static readonly BindableProperty _isMandatory = BindableProperty.Create(
            propertyName: "IsMandatory",
            returnType: typeof(bool),
            declaringType: typeof(FinRegisterMobileEntry),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnMandatoryChanged
            );
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // A field that becomes mandatory starts invalid until 10 digits are typed; a field
            // that becomes optional is valid at once.
            this.IsValid = !newValue;
        }

        /// <summary>
        /// Sets finEntry's text colour directly; the next text change replaces it with the fixed
        /// colour in OnTextChanged.
        /// </summary>
        public static readonly BindableProperty _textColor = BindableProperty.Create(
            propertyName: "FinTextColor",
            returnType: typeof(Color),
            declaringType: typeof(FinRegisterMobileEntry),
            defaultValue: default(Color),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnTextColor
            );
        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnTextColor((Color)oldValue, (Color)newValue);
        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }



        /// <summary>
        /// Message shown in ErrorMessg; OnerrorChanged(bool, bool) also writes it.
        /// </summary>
        public static readonly BindableProperty _errorText = BindableProperty.Create(
            propertyName: "FinErrorText",
            returnType: typeof(string),
            declaringType: typeof(FinRegisterMobileEntry),
            defaultValue: "",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnErrorChanged
            );
        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }
        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnerrorChanged((string)oldValue, (string)newValue);
        }
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
        }




        /// <summary>
        /// When true, this shows the error line with a fixed message; when false, it hides the line
        /// and clears the message.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(
            propertyName: "FinIsValid",
            returnType: typeof(bool),
            declaringType: typeof(FinRegisterMobileEntry),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsValidChanged
            );
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }

        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Writing FinErrorText here passes the message on to ErrorMessg through
        /// OnerrorChanged(string, string).
        /// </summary>
        public void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                ErrorLine.IsVisible = true;// Error in line visible
                FinErrorText = "Please Enter Something";
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }

        }


        #region Enable Bindable Property

        /// <summary>
        /// Enabled state of the inner Entry only; the label and error line stay visible whatever
        /// the value.
        /// </summary>
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(
        propertyName: "FinIsEnabled",
        returnType: typeof(bool),
        declaringType: typeof(FinRegisterMobileEntry),
        defaultValue: true,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnIsEnabledChanged
        );

        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }
        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinRegisterMobileEntry).OnenabledChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Copies the flag to finEntry; while disabled, no typing reaches FinEntry_TextChanged.
        /// </summary>
        private void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                finEntry.IsEnabled = true;
            }
            else { finEntry.IsEnabled = false; }
        }
        #endregion
        #endregion





    }
}
