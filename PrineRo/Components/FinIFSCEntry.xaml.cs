/*
 * Wraps an Entry in a labelled IFSC input with an error line, exposing bindable properties whose
 * change callbacks push values into the inner controls (myLabel, finEntry, ErrorMessg, ErrorLine,
 * MainStack). Typing flows one way: the entry's TextChanged handler caps the text at eleven
 * characters, upper-cases it, copies it into FinEntryText and, when IsMandatory is set, checks it
 * against the IFSC pattern to set IsValid and show or hide the error. Setting FinEntryText or
 * FinEntryTextOther from outside writes back into the entry, which raises TextChanged again, so
 * external values go through the same path. IsValid is a plain property, separate from the
 * bindable FinIsValid.
 */
using System;
using System.Text.RegularExpressions;
using PrineRo.ObvaTro;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class FinIFSCEntry : ContentView
    {
        /// <summary>
        /// Backs FinIsValid; when its value changes, OnIsValidChanged shows or clears the error
        /// line and message.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create("FinIsValid", typeof(bool), typeof(FinTextEntry), false, BindingMode.TwoWay, propertyChanged: OnIsValidChanged);

        static readonly BindableProperty _labelText = BindableProperty.Create("FinLabelText", typeof(string), typeof(FinIFSCEntry), "", BindingMode.TwoWay, propertyChanged: OnLabelChanged);
        static readonly BindableProperty _placeholder = BindableProperty.Create("FinPlaceholder", typeof(string), typeof(FinMmidEntry), "Enter Placeholder", BindingMode.TwoWay, propertyChanged: OnPointSizeChanged);
        static readonly BindableProperty _EntryText = BindableProperty.Create("FinEntryText", typeof(string), typeof(FinIFSCEntry), null, BindingMode.TwoWay, propertyChanged: OnEntryChanged);
        /// <summary>
        /// A second text input. Its callback writes the value upper-cased into the entry, so an
        /// assigned value reaches FinEntryText and validation through the TextChanged handler.
        /// </summary>
        static readonly BindableProperty FinEntryTextOtherProperty = BindableProperty.Create("FinEntryTextOther", typeof(string), typeof(FinIFSCEntry), null, BindingMode.TwoWay, propertyChanged: OnEntryOtherChanged);
        static readonly BindableProperty _isMandatory = BindableProperty.Create("IsMandatory", typeof(bool), typeof(FinMmidEntry), false, BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);
        static readonly BindableProperty _textColor = BindableProperty.Create("FinTextColor", typeof(Color), typeof(FinMmidEntry), default(Color), BindingMode.TwoWay, propertyChanged: OnTextColor);
        static readonly BindableProperty _errorText = BindableProperty.Create("FinErrorText", typeof(string), typeof(FinIFSCEntry), "", BindingMode.TwoWay, propertyChanged: OnErrorChanged);
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(FinIFSCEntry), true, BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
        public static readonly BindableProperty _focusText = BindableProperty.Create("FinFocus", typeof(bool), typeof(FinIFSCEntry), false, BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);
        public static readonly BindableProperty _visibleProperty = BindableProperty.Create("FinIsVisible", typeof(bool), typeof(FinIFSCEntry), true, BindingMode.TwoWay, propertyChanged: OnIsVisibleChanged);
        /// <summary>
        /// Plain CLR flag with no change notification, so bindings cannot observe it. The
        /// TextChanged validation and OnMandatoryChanged write it.
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Every assignment adds another handler to the inner entry's Completed event. Reading
        /// returns null, so handlers cannot be read back or removed through this property.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get{return null;}
            set{finEntry.Completed += value;}
        }
        /// <summary>
        /// Same pattern as CompletedChanged, forwarding to the inner entry's Focused event.
        /// </summary>
        public EventHandler<FocusEventArgs> FinFocused
        {
            get{return null;}
            set{finEntry.Focused += value;}
        }
        public FinIFSCEntry()
        {
            InitializeComponent();
            finEntry.Keyboard = Keyboard.Default;
            // The entry's TextChanged event drives all typing-side behaviour, including label
            // colour, length cap, case and validation.
            finEntry.TextChanged += FinEntry_TextChanged;
        }
        async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stamps the shared static with the time of every text change, including the nested
            // changes this handler causes itself.
            FinUPIData.setOlderDate = DateTime.Now;
            // The label stays in the layout but turns transparent while the entry is empty, and
            // takes the primary colour once there is text.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
            }
            // Runs before truncation, so FinEntryText briefly holds the raw typed value. The
            // writes to finEntry.Text below raise this handler again and overwrite it with the
            // corrected text.
            FinEntryText = e.NewTextValue;
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // Text longer than eleven characters is cut to eleven; shorter text is upper-cased
                // instead. For example, typing "abcd0123456" sets the entry to "ABCD0123456",
                // which re-enters this handler with the upper-case value.
                if (e.NewTextValue.Length > 11)
                {
                    finEntry.Text = e.NewTextValue.Substring(0, 11);
                }
                else
                    finEntry.Text = finEntry.Text.ToUpper();
                // Validation and the IFSC error only happen for mandatory fields. Non-mandatory
                // fields never change IsValid here.
                if (IsMandatory)
                {
                    // The anchored pattern matches exactly eleven characters: four from the letter
                    // class, a literal 0, then six from the letter-and-digit class. "ABCD0123456"
                    // matches, while "ABCD1123456" fails at the fifth character.
                    if (Regex.IsMatch(FinEntryText, @"^[A-Z|a-z]{4}0([\d|a-z|A-Z]){6}$"))
                    {
                        ErrorLine.IsVisible = false;
                        
                        IsValid = true;
                    }
                    else
                    {
                        // BindableObject only raises the change callback when the value differs,
                        // so repeated failures do not refocus the entry after the first time.
                        FinErrorText = "Please Enter Valid IFSC Code";
                        ErrorLine.IsVisible = true;
                        IsValid = false;


                    }

                }
            }
            else
            {
                // Clearing the field hides the error line but leaves IsValid and FinErrorText as
                // they were.
                ErrorLine.IsVisible = false;
            }


        }
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }
        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// FinIsValid set to true shows the error line with the "something" message. Setting it to
        /// false hides the line and blanks the text.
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
                FinErrorText = "";

            }
        }
        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }
        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnlablChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// An empty or null label hides myLabel entirely, unlike the typing handler, which only
        /// makes it transparent.
        /// </summary>
        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
                myLabel.IsVisible = false;
            else
                myLabel.IsVisible = true;
        }
        public string FinPlaceholder
        {
            get { return (string)GetValue(_placeholder); }
            set { SetValue(_placeholder, value); }
        }
        /// <summary>
        /// Despite its name, this callback only copies the placeholder string into the entry.
        /// </summary>
        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }
        public string FinEntryText
        {
            get { return (string)GetValue(_EntryText); }
            set { SetValue(_EntryText, value); }
        }
        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnTextChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Assigning finEntry.Text raises the TextChanged handler when the text differs, which
        /// applies the eleven-character cap, upper-casing and validation. Re-setting FinEntryText
        /// to the same value does not raise the callback again.
        /// </summary>
        void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        public string FinEntryTextOther
        {
            get { return (string)GetValue(FinEntryTextOtherProperty); }
            set { SetValue(FinEntryTextOtherProperty, value); }
        }
        static void OnEntryOtherChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnTextOtherChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Upper-cases before writing, so the text reaches the TextChanged handler already in final
        /// case. It also resets the entry's colour from the shared EntryTextColor.
        /// </summary>
        void OnTextOtherChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue.ToUpper();
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Copies the mandatory flag straight into IsValid, so a field made mandatory starts as
        /// valid until the next keystroke validates it.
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

        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnTextColor((Color)oldValue, (Color)newValue);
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

        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)bindable;
            control.OnerrorChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Every change of error text, including clearing it, moves focus back to the entry.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }
        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }
        static void OnIsEnabledChanged(BindableObject view, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)view;
            control.OnenabledChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Only the inner entry is enabled or disabled. The label and error line stay as they are.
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
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }
        static void OnIsFocusChanged(BindableObject view, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)view;
            control.OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// True gives the entry focus and false removes it. The handler only runs when the value
        /// changes, so setting true twice does not refocus.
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
        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }
        static void OnIsVisibleChanged(BindableObject view, object oldValue, object newValue)
        {
            var control = (FinIFSCEntry)view;
            control.OnvisibleChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Hides or shows the whole MainStack, not just the entry.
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
