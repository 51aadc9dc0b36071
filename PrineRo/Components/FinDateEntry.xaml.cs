/*
 * Wraps one numeric-keyboard entry with a label, an error message and a validation line, and
 * exposes bindable properties that each pass their value to one inner control when it changes.
 * Each edit goes through FinEntry_TextChanged, which adds a slash after the first two characters,
 * caps the text at five characters and writes the result to FinEntryText. That property's change
 * callback writes the value back into the entry, so the two stay in step. Blank text shows an
 * error line and a red bar. The flag field carries state from one text change to the next.
 */
using System;
using PrineRo.ObvaTro;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinDateEntry : ContentView
    {
        /// <summary>
        /// Sets up the inner entry and routes every edit through FinEntry_TextChanged;
        /// InitializeComponent must run first because it creates finEntry.
        /// </summary>
        public FinDateEntry()
        {
            InitializeComponent();

            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Set when the text is exactly one character long and cleared once the slash is added, so
        /// the slash goes in only when the text grows from one to two characters. Deleting "12/"
        /// back to "12" leaves it false, and no slash is added again until the text passes through
        /// one character.
        /// </summary>
        bool flag;

        /// <summary>
        /// A plain property, not bindable; only the IsMandatory change callback writes it.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Each assignment subscribes one more handler to the inner entry's Completed event, and
        /// this code never removes any; reading always returns null.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set { finEntry.Completed += value; }
        }

        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
                myLabel.TextColor = Color.Transparent;
            else
                myLabel.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
          
            // Writing FinEntryText runs OnTextChanged, which copies the value into finEntry.Text;
            // the entry already holds that text, so no second TextChanged follows.
            FinEntryText = e.NewTextValue;
            if (FinEntryText?.Length == 1)
            {
                flag = true;
            }
            if (flag == true)
            {
                // Trace: typing "1" sets flag, and then typing "2" gives "12", so FinEntryText
                // becomes "12/". That write pushes "12/" into the entry and raises TextChanged
                // again, inside this call. There flag is still true but the length is 3, so the
                // nested call just takes the entry text. flag is cleared only after the nested
                // call returns.
                if (FinEntryText?.Length == 2)
                {
                    FinEntryText = FinEntryText + "/";
                    flag = false;
                }
                else
                    FinEntryText = finEntry.Text;
            }
            else
                FinEntryText = finEntry.Text;
            // Tests the raw new text, not the formatted value: "12/345" (six characters) is cut to
            // "12/34", which is written back into the entry and raises one more TextChanged with
            // five characters.
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                if (e.NewTextValue.Length > 5)
                {
                    FinEntryText = e.NewTextValue.Substring(0, 5);
                }
            }
            if (FinEntryText != null)
            {
                // Whitespace-only text counts as empty. Setting FinErrorText also moves focus back
                // to the entry through its callback, but only when the message actually changes.
                if (string.IsNullOrEmpty(FinEntryText) ||
                    string.IsNullOrWhiteSpace(FinEntryText))
                {
                    this.ErrorLine.IsVisible = true;
                    FinErrorText = "This Field Should Not Be Empty.";
                    this.ValidationLine.BackgroundColor = Color.Red;
                }
                else
                {
                    // Non-blank text hides the error line, but FinErrorText keeps its last
                    // message.
                    this.ErrorLine.IsVisible = false;
                    this.ValidationLine.BackgroundColor = Color.Transparent;
                }
            }
        }
        #region "Fin Label"

        public string FinLabelText { get { return (string)GetValue(_labelText); } set { SetValue(_labelText, value); } }

                        /// <summary>
                        /// Here and below, the propertyChanged callback runs only when a different
                        /// value is assigned, so this code never copies a default into the inner
                        /// control.
                        /// </summary>
                        public static readonly BindableProperty _labelText = BindableProperty.Create("FinLabelText", typeof(string), typeof(FinDateEntry), "", propertyChanged: OnLabelChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }
        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            // A null or empty label hides myLabel instead of leaving a blank line.
            if (string.IsNullOrEmpty(newValue))
                myLabel.IsVisible = false;
            else
                myLabel.IsVisible = true;
        }
        #endregion
        #region "Fin Placeholder"
        public string FinPlaceholder { get { return (string)GetValue(FinPlaceholderProperty); } set { SetValue(FinPlaceholderProperty, value); } }

                        /// <summary>
                        /// So the "Enter Placeholder" default never reaches finEntry.Placeholder;
                        /// only values set explicitly are passed on.
                        /// </summary>
                        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create("FinPlaceholder", typeof(string), typeof(FinDateEntry), "Enter Placeholder", propertyChanged: OnPointSizeChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }
        #endregion

        #region "Fin Entry"
        public string FinEntryText { get { return (string)GetValue(FinEntryTextProperty); } set { SetValue(FinEntryTextProperty, value); } }

                        /// <summary>
                        /// No default is given, so the value starts as null until the entry is
                        /// edited or a binding sets it. With TwoWay mode, the formatted text typed
                        /// by the user flows back to the bound source.
                        /// </summary>
                        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create("FinEntryText", typeof(string), typeof(FinDateEntry), propertyChanged: OnEntryChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// A value set from outside goes into finEntry.Text, which runs FinEntry_TextChanged and
        /// applies the same formatting. The self-assignment stores the value already held, so it
        /// causes no further callback.
        /// </summary>
        void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
        }
        #endregion
        #region "Fin Mandatory"
        public bool IsMandatory { get { return (bool)GetValue(_isMandatory); } set { SetValue(_isMandatory, value); } }

                        public static readonly BindableProperty _isMandatory = BindableProperty.Create("IsMandatory", typeof(bool), typeof(FinDateEntry), false, propertyChanged: OnMandatoryChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Only copies the value into IsValid; no display changes here.
        /// </summary>
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }
        #endregion
        #region "Fin Text Color"
        public Color FinTextColor { get { return (Color)GetValue(_textColor); } set { SetValue(_textColor, value); } }

                        public static readonly BindableProperty _textColor = BindableProperty.Create("FinTextColor", typeof(Color), typeof(FinDateEntry), new Color(), propertyChanged: OnTextColor, defaultBindingMode: BindingMode.TwoWay);
        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        }
        void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }
        #endregion
        #region "Fin Validation"
        public string FinErrorText { get { return (string)GetValue(_errorText); } set { SetValue(_errorText, value); } }

                        public static readonly BindableProperty _errorText = BindableProperty.Create("FinErrorText", typeof(string), typeof(FinDateEntry), "", propertyChanged: OnErrorChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Any change of message, including clearing it to "", moves keyboard focus to the entry.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }

        public bool FinIsValid { get { return (bool)GetValue(_validText); } set { SetValue(_validText, value); } }

                        public static readonly BindableProperty _validText = BindableProperty.Create("FinIsValid", typeof(bool), typeof(FinDateEntry), false, propertyChanged: OnIsValidChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// True shows the error line with a fixed message; false hides it and clears the message.
        /// Both branches write FinErrorText, so a real change there also focuses the entry.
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
        #endregion
            
        #region "IsEnabled"
        public bool FinIsEnabled { get { return (bool)GetValue(_enabledProperty); } set { SetValue(_enabledProperty, value); } }

                        public static readonly BindableProperty _enabledProperty = BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(FinDateEntry), true, propertyChanged: OnIsEnabledChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Affects only the inner entry; the label and error views keep their state.
        /// </summary>
        void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
                finEntry.IsEnabled = true;
            else
                finEntry.IsEnabled = false;
        }
        #endregion
        #region "Focus"
        public bool FinFocus { get { return (bool)GetValue(_focusText); } set { SetValue(_focusText, value); } }

                        public static readonly BindableProperty _focusText = BindableProperty.Create("FinFocus", typeof(bool), typeof(FinDateEntry), false, propertyChanged: OnIsFocusChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// The callback fires only on change, so setting true while already true does not refocus;
        /// the value must pass through false first, which unfocuses.
        /// </summary>
        void OnfocusChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
                finEntry.Focus();
            else
                finEntry.Unfocus();
        }
        #endregion
        #region "Visibility"
        public bool FinIsVisible { get { return (bool)GetValue(_visibleProperty); } set { SetValue(_visibleProperty, value); } }

                        public static readonly BindableProperty _visibleProperty = BindableProperty.Create("FinIsVisible", typeof(bool), typeof(FinDateEntry), true, propertyChanged: OnIsVisibleChanged, defaultBindingMode: BindingMode.TwoWay);
        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinDateEntry)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Toggles MainStack, not this view's own IsVisible; the two are set independently.
        /// </summary>
        void OnvisibleChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
                MainStack.IsVisible = true;
            else
                MainStack.IsVisible = false;
        }
        #endregion
    }
}
