/*
 * Turns a Xamarin.Forms Entry into a rupee amount field with a caption, an amount-in-words line
 * and validation styling, all built from named elements declared in the XAML. Each edit goes
 * through FinEntry_TextChanged, which writes the new text into FinEntryText. The FinEntryText
 * property callback adds the "₹ " prefix and writes the text back into finEntry, so the handler
 * can run again inside itself. Validation and the words line run only while IsMandatory is true,
 * and the outcome is kept in IsValid. The other bindable properties each forward one value to a
 * child element.
 */
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static PrineRo.ObvaTro.FinUPIData;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmountEntry : ContentView
    {
        #region Public Properties

        /// <summary>
        /// A plain property, not bindable, so it raises no change notification. It starts false, is
        /// set to the inverse of IsMandatory whenever IsMandatory changes, becomes true after a
        /// successful words conversion and false when the text fails the amount pattern.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Write-only in effect: the getter always returns null, and each assignment adds one more
        /// handler to finEntry.Completed, so assigning twice subscribes twice. Nothing here removes
        /// a handler.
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

        #endregion Public Properties

        #region Constructor

        public AmountEntry()
        {
            InitializeComponent();
            finEntry.Keyboard = Keyboard.Numeric;
            // Subscribing after InitializeComponent means the handler sees only edits made after
            // construction, whether typed or written back by OnTextChanged.
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Runs on every change to finEntry.Text, including changes this control makes itself. For
        /// the field as a whole, only an empty or non-empty value matters until IsMandatory is
        /// true. Past that point it cuts extra decimals, then either writes the amount in words and
        /// marks the field valid, or colours the validation line red and marks it invalid.
        /// </summary>
        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stores the time of the latest edit in a static field on FinUPIData, so every
            // AmountEntry instance writes to the same value.
            FinUPIData.setOlderDate = DateTime.Now;

            if (e.NewTextValue.Length == 0)
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                // PrimaryColor comes from the static import of FinUPIData and is read as a hex
                // string. The caption is therefore hidden by transparency, not by IsVisible, while
                // the field is empty.
                myLabel.TextColor = Color.FromHex(PrimaryColor);
            }

            // Setting FinEntryText runs OnTextChanged, which can rewrite finEntry.Text and
            // re-enter this handler before the next line runs. Typing "5" into an empty field
            // gives "₹ 5", so from here on FinEntryText reads the prefixed value.
            this.FinEntryText = e.NewTextValue;
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                amtWords.IsVisible = true;
                if (IsMandatory)
                {
                    // The text normally begins with "₹", which this character class does not
                    // contain, so the trimming and prefix-repair steps below run on nearly every
                    // edit.
                    if (!Regex.IsMatch(this.FinEntryText, "^[0 - 9]*\\.[0-9]{2}$"))
                    {
                        if (FinEntryText.Contains(".") && FinEntryText.Length > FinEntryText.IndexOf(".") + 3)
                        {
                            // Keeps at most two digits after the first dot. For "₹ 12.345",
                            // IndexOf(".") is 4 and the length 8 exceeds 7, so the text becomes "₹
                            // 12.34". This assignment goes back through OnTextChanged into
                            // finEntry.Text.
                            FinEntryText = FinEntryText.Substring(0, FinEntryText.IndexOf(".") + 3);
                        }

                        // A lone "₹" means the space after the symbol was deleted, so the full "₹
                        // " prefix is written back into the entry.
                        if (Regex.IsMatch(this.FinEntryText, "^(₹)$"))
                        {
                            finEntry.Text = "₹ ";
                        }
                    }

                    // Accepts "₹ ", then up to six whole digits, then an optional dot with up to
                    // two decimals. For example, "₹ 123456.78" passes, while "₹ 1234567" or text
                    // without the prefix goes to the invalid branch.
                    if (Regex.IsMatch(FinEntryText, "^(₹ )(\\d{0,6}|(\\d))(\\.\\d{0,2})?$") || FinEntryText.Length == 0)
                    {
                        // Any exception in the conversion is swallowed. The words line, the
                        // validation line and IsValid then keep whatever state they had before
                        // this edit.
                        try
                        {
                            string numbertoWords = "";
                            string add = "";
                            string[] decimalNumeric = null;

                            // Reads finEntry.Text instead of FinEntryText. Remove(0, 2) drops the
                            // two-character "₹ " prefix before the number is parsed.
                            if (finEntry.Text.Contains("."))
                            {
                                decimalNumeric = finEntry.Text.Remove(0, 2).Split('.');
                                // A single decimal digit is padded so that it counts as tenths of
                                // a rupee. "₹ 12.5" splits into "12" and "5", which become 12 and
                                // 50. An empty side, as in "₹ 12." or a bare "₹ ", makes
                                // Convert.ToInt32 throw, and the catch below absorbs it.
                                var numarr = new[] { Convert.ToInt32(decimalNumeric[0]), Convert.ToInt32(decimalNumeric[1].Length == 1 ? decimalNumeric[1] + "0" : decimalNumeric[1]) };
                                numbertoWords = MainUtility.convert(numarr[0]);
                                add = MainUtility.convert(numarr[1]);
                            }
                            else
                            {
                                numbertoWords = MainUtility.convert(Convert.ToInt32(finEntry.Text.Remove(0, 2)));
                            }

                            // When the words for the rupee part contain "hundred thousand", that
                            // phrase is replaced with "Lakh". The paise clause is added only when
                            // both word strings are non-empty, just as in the branches below.
                            if (numbertoWords.Contains("hundred thousand"))
                            {
                                if (!string.IsNullOrEmpty(numbertoWords) && !string.IsNullOrEmpty(add))
                                {
                                    numbertoWords = numbertoWords.Replace("hundred thousand", "Lakh");
                                    secondfinEntry.Text = "Rupees " + numbertoWords + " and " + add + " Paise only.";
                                }
                                else
                                {
                                    numbertoWords = numbertoWords.Replace("hundred thousand", "Lakh");
                                    secondfinEntry.Text = "Rupees " + numbertoWords;
                                }
                            }
                            else if (!string.IsNullOrEmpty(numbertoWords) && !string.IsNullOrEmpty(add))
                            {
                                secondfinEntry.Text = "Rupees " + numbertoWords + " and " + add + " Paise only.";
                            }
                            else
                            {
                                secondfinEntry.Text = "Rupees " + numbertoWords;
                            }

                            // Only a successful conversion clears the red validation line and
                            // marks the field valid. Input that passes the pattern but throws
                            // above leaves both as they were.
                            ErrorLine.IsVisible = false;
                            ValidationLine.BackgroundColor = Color.Transparent;
                            IsValid = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // This pattern is the same as the one above but has no "₹ " prefix. It
                        // only chooses whether to set the error message; the red line and IsValid
                        // = false follow either way.
                        if (!Regex.IsMatch(FinEntryText, "^(\\d{0,6}|(\\d))(\\.\\d{0,2})?$"))
                        {
                            // Setting FinErrorText runs OnerrorChanged(string), which copies the
                            // message into ErrorMessg and moves focus back to finEntry. That
                            // happens only if the message differs from the current one.
                            this.FinErrorText = "Enter Valid Amount.";
                        }

                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                        return;
                    }
                }
            }
            else
            {
                // Emptying the field clears the words text but leaves amtWords visible. It does
                // not change IsValid or the validation line colour.
                ErrorLine.IsVisible = false;
                amtWords.IsVisible = true;
                secondfinEntry.Text = string.Empty;
            }
        }

        #endregion Constructor

        #region Bindable Properties

        //FinLabel
        public static readonly BindableProperty _labelText = BindableProperty.Create(
                                                  propertyName: "FinLabelText",
                                                  returnType: typeof(string),
                                                  declaringType: typeof(AmountEntry),
                                                  defaultValue: string.Empty,
                                                  propertyChanged: OnLabelChanged);

        /// <summary>
        /// The caption text. Its callback also hides myLabel completely when the text is null or
        /// empty.
        /// </summary>
        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }

        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;
            control.OnlablChanged((string)oldValue, (string)newValue);
        }

        private void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;

            if (!string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = true;
            }
            else
            {
                myLabel.IsVisible = false;
            }
        }

        //Placeholder
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(
                                                  propertyName: "FinPlaceholder",
                                                  returnType: typeof(string),
                                                  declaringType: typeof(AmountEntry),
                                                  defaultValue: "Enter Placeholder",
                                                  propertyChanged: OnPointSizeChanged);

        /// <summary>
        /// Forwarded to finEntry.Placeholder by the OnPointSizeChanged pair below, despite that
        /// name.
        /// </summary>
        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;
            control.OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }

        //Text
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(
                                                  propertyName: "FinEntryText",
                                                  returnType: typeof(string),
                                                  declaringType: typeof(AmountEntry),
                                                  propertyChanged: OnEntryChanged);

        /// <summary>
        /// Holds the formatted text with its "₹ " prefix. FinEntry_TextChanged writes it on every
        /// edit, and bindings can write it from outside. Either way OnTextChanged pushes the value
        /// into finEntry.
        /// </summary>
        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }

        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;
            control.OnTextChanged((string)oldValue, (string)newValue);
        }

        private void OnTextChanged(string oldValue, string newValue)
        {
            // Only a single character other than "₹" gets the prefix. External text such as "250"
            // is passed on as is and then fails the prefixed pattern when IsMandatory is true.
            if (newValue.Length == 1 && newValue != "₹")
            {
                newValue = "₹ " + newValue;
            }
            finEntry.Text = newValue;
            // When a prefix was added, this changes the property a second time. That runs this
            // method again with the three-character value, which writes the same text to finEntry.
            this.FinEntryText = newValue;
        }

        //IsMandatory
        public static readonly BindableProperty _isMandatory = BindableProperty.Create(
                                                      propertyName: "IsMandatory",
                                                      returnType: typeof(bool),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: false,
                                                      propertyChanged: OnMandatoryChanged);

        /// <summary>
        /// Switches validation and the words line on or off in FinEntry_TextChanged. When false,
        /// typing only changes the caption colour and the visibility of amtWords.
        /// </summary>
        public bool IsMandatory
        {
            get { return ((bool)GetValue(_isMandatory)); }
            set { SetValue(_isMandatory, value); }
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;

            control.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // Making the field mandatory marks it invalid until a valid amount is entered. Making
            // it optional marks it valid whatever its text is.
            IsValid = !newValue;
        }

        //Text color
        public static readonly BindableProperty _textColor = BindableProperty.Create(
                                                      propertyName: "FinTextColor",
                                                      returnType: typeof(Color),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: default(Color),
                                                      propertyChanged: OnTextColor);

        /// <summary>
        /// Applied directly to finEntry.TextColor and to nothing else.
        /// </summary>
        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;
            control.OnTextColor((Color)oldValue, (Color)newValue);
        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }

        //Error message
        public static readonly BindableProperty _errorText = BindableProperty.Create(
                                                      propertyName: "FinErrorText",
                                                      returnType: typeof(string),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: string.Empty,
                                                      propertyChanged: OnErrorChanged);

        /// <summary>
        /// The message shown in ErrorMessg. Each change to it also focuses finEntry, so setting an
        /// error pulls the cursor back to the field.
        /// </summary>
        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }

        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;

            control.OnerrorChanged((string)oldValue, (string)newValue);
        }

        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }

        //Error line
        public static readonly BindableProperty _validText = BindableProperty.Create(
                                                      propertyName: "FinIsValid",
                                                      returnType: typeof(bool),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: false,
                                                       propertyChanged: OnIsValidChanged);

        /// <summary>
        /// Despite its name, true shows the error line with a fixed message and false hides it.
        /// This is unrelated to IsValid.
        /// </summary>
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }

        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;

            control.OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Overloads the private string version by parameter type. Setting FinErrorText here goes
        /// through the string overload, so showing the error also focuses finEntry.
        /// </summary>
        public void OnerrorChanged(bool oldValue, bool newValue)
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

        //Enabled
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(
                                                      propertyName: "FinIsEnabled",
                                                      returnType: typeof(bool),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: true,
                                                      propertyChanged: OnIsEnabledChanged);

        /// <summary>
        /// Enables or disables only the inner Entry; the caption, words and error elements stay as
        /// they are.
        /// </summary>
        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }

        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;

            control.OnenabledChanged((bool)oldValue, (bool)newValue);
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

        //Focused
        public static readonly BindableProperty _focusText = BindableProperty.Create(
                                                      propertyName: "FinFocus",
                                                      returnType: typeof(bool),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: false,
                                                      propertyChanged: OnIsFocusChanged);

        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }

        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;

            control.OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Turns the bindable value into imperative Focus or Unfocus calls. Setting the same value
        /// again triggers no call, so the property has to change for focus to move again.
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

        //Checked
        public static readonly BindableProperty _checkedProperty = BindableProperty.Create(
                                                      propertyName: "FinIsChecked",
                                                      returnType: typeof(bool),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: true,
                                                      propertyChanged: OnIsCheckedChanged);

        public bool FinIsChecked
        {
            get { return (bool)GetValue(_checkedProperty); }
            set { SetValue(_checkedProperty, value); }
        }

        private static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;

            control.OncheckedChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Clearing this flag hides the error line. Setting it back to true shows nothing again, so
        /// the error line stays hidden until FinIsValid or the text handler shows it.
        /// </summary>
        private void OncheckedChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
            {
                ErrorLine.IsVisible = false;
            }
        }

        //Visible
        public static readonly BindableProperty _visibleProperty = BindableProperty.Create(
                                                      propertyName: "FinIsVisible",
                                                      returnType: typeof(bool),
                                                      declaringType: typeof(AmountEntry),
                                                      defaultValue: true,
                                                      propertyChanged: OnIsVisibleChanged);

        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }

        private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AmountEntry)bindable;

            control.OnvisibleChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Hides MainStack instead of the ContentView itself, so the control stays in the layout
        /// tree while its contents are hidden.
        /// </summary>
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
        #endregion Bindable Properties
    }
}
