/*
 * A numeric, masked PIN entry view that keeps its text in step with a bindable FinEntryText
 * property and checks it against the PIN length in ObvaTro.FinUPIData. Typing goes through
 * FinEntry_TextChanged, which trims or clears the text, writes it to FinEntryText and, when
 * IsMandatory is set, updates the red line, the error message and IsValid. The FinEntryText
 * callback writes back into the entry, so a trimmed or cleared value raises TextChanged a second
 * time. Other bindable properties push label, placeholder, colour, error text and focus onto the
 * named child views.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinMpinEntryTwo : ContentView
    {

        /// <summary>
        /// Plain property, not bindable, so bindings are not told of changes; it is set by
        /// hidedata, FinEntry_TextChanged and OnMandatoryChanged.
        /// </summary>
        public bool IsValid { get; set; }
        public static readonly BindableProperty _labelText = BindableProperty.Create(
      propertyName: "FinLabelText",
      returnType: typeof(string),
      declaringType: typeof(FinMpinEntryTwo),
      defaultValue: "",
      defaultBindingMode: BindingMode.TwoWay,
      propertyChanged: OnLabelChanged);
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(
      propertyName: "FinPlaceholder",
      returnType: typeof(string),
      declaringType: typeof(FinMpinEntryTwo),
      defaultValue: "Enter Placeholder",
      defaultBindingMode: BindingMode.TwoWay,
      propertyChanged: OnPointSizeChanged);
        /// <summary>
        /// Two-way link between bound data and the entry's text; its callback pushes each new value
        /// into finEntry.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(
     propertyName: "FinEntryText",
     returnType: typeof(string),
     declaringType: typeof(FinMpinEntryTwo),
     defaultValue: null,
     defaultBindingMode: BindingMode.TwoWay,
     propertyChanged: OnEntryChanged);
        public static readonly BindableProperty _isMandatory = BindableProperty.Create(
      propertyName: "IsMandatory",
      returnType: typeof(bool),
      declaringType: typeof(FinMpinEntryTwo),
      defaultValue: false,
      defaultBindingMode: BindingMode.TwoWay,
      propertyChanged: OnMandatoryChanged);
        public static readonly BindableProperty _textColor = BindableProperty.Create(
      propertyName: "FinTextColor",
      returnType: typeof(Color),
      declaringType: typeof(FinMpinEntryTwo),
      defaultBindingMode: BindingMode.TwoWay,
      propertyChanged: OnTextColor);
        /// <summary>
        /// Its callback shows the text in ErrorMessg and refocuses the entry, so each validation
        /// failure that sets it also pulls focus back.
        /// </summary>
        public static readonly BindableProperty _errorText = BindableProperty.Create(
    propertyName: "FinErrorText",
    returnType: typeof(string),
    declaringType: typeof(FinMpinEntryTwo),
    defaultValue: "",
    defaultBindingMode: BindingMode.TwoWay,
    propertyChanged: OnErrorChanged);
        /// <summary>
        /// When set to true, the error line is shown with a fixed prompt; when false, it is hidden.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(
  propertyName: "FinIsValid",
  returnType: typeof(bool),
  declaringType: typeof(FinMpinEntryTwo),
  defaultValue: false,
  defaultBindingMode: BindingMode.TwoWay,
  propertyChanged: OnIsValidChanged);
        public static readonly BindableProperty _focusText = BindableProperty.Create(
propertyName: "FinFocus",
returnType: typeof(bool),
declaringType: typeof(FinMpinEntryTwo),
defaultValue: false,
defaultBindingMode: BindingMode.TwoWay,
propertyChanged: OnIsFocusChanged);
        /// <summary>
        /// Each assignment adds one more handler to the entry's Completed event; the getter does
        /// not return the handlers.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set
            {
                finEntry.Completed += value;
            }
        }
        public FinMpinEntryTwo()
        {
            InitializeComponent();

            // PIN entry: digit keyboard with masked characters, and TextChanged feeds the
            // validation below.
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.IsPassword = true;
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Checks the shared FinUPIData.PINTWO value rather than the entry's text, using the same
        /// rule and visuals as the mandatory check in FinEntry_TextChanged.
        /// </summary>
        public void hidedata()
        {
            // With PINLength 4 the pattern is ^[0-9]{4}$, so "1234" passes and "123" or "12a4"
            // fail.
            if (Regex.IsMatch(ObvaTro.FinUPIData.PINTWO, "^[0-9]{" + ObvaTro.FinUPIData.PINLength.ToString() + "}$"))
            {
                ErrorLine.IsVisible = false;
                ValidationLine.BackgroundColor = Color.Transparent;
                IsValid = true;
            }
            else
            {
                FinErrorText = "Valid PIN should be " + ObvaTro.FinUPIData.PINLength.ToString() + " digits";
                ErrorLine.IsVisible = true;
                ValidationLine.BackgroundColor = Color.Red;
                IsValid = false;
            }
        }
        async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any exception from setting the label colour is swallowed, so validation below still
            // runs.
            try
            {
                if (e.NewTextValue.Length == 0)
                {
                    this.myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor);
                }
                else
                {
                    this.myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor);
                }


            }
            catch (Exception)
            {

            }
            // Setting this triggers OnTextChanged, which writes the value back into finEntry.
            FinEntryText = e.NewTextValue;
            if (!String.IsNullOrEmpty(FinEntryText))
            {
                // Example with PINLength 4: typing "12345" gives "1234"; that goes back into the
                // entry and raises this handler again with "1234".
                if (e.NewTextValue.Length > ObvaTro.FinUPIData.PINLength)
                {
                    FinEntryText = e.NewTextValue.Substring(0, ObvaTro.FinUPIData.PINLength);
                }
                else if (e.NewTextValue.Contains("."))
                {

                    // Only reached when the length is within the limit; clearing the entry raises
                    // this handler again with empty text, which falls to the else branch below.
                    FinEntryText = "";
                }
                finEntry.Focus();
                // Optional fields are never marked invalid here, so IsValid keeps whatever value
                // it had before.
                if (IsMandatory)
                {

                    // Runs on the already trimmed FinEntryText, so over-long input is judged by
                    // its first PINLength characters.
                    if (Regex.IsMatch(FinEntryText, "^[0-9]{" + ObvaTro.FinUPIData.PINLength.ToString() + "}$"))
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        FinErrorText = "Valid PIN should be " + ObvaTro.FinUPIData.PINLength.ToString() + " digits";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }

                }
            }
            else
            {
                ErrorLine.IsVisible = false;
                ValidationLine.BackgroundColor = Color.Transparent;
                // Empty input hides the error and counts as valid only when the field is optional.
                IsValid = !IsMandatory;
            }
        }
        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }

        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Copies the text to myLabel; the label is made visible whether the text is empty or not.
        /// </summary>
        private void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;

            if (String.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = true;
            }
            else if (!String.IsNullOrEmpty(newValue))
            {
                this.myLabel.IsVisible = true;
            }
        }
        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }
        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Only runs when the value changes, so the default placeholder reaches finEntry only once
        /// a value is set.
        /// </summary>
        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }
        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }
        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnTextChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Setting FinEntryText to the value it already holds does not raise the callback again, so
        /// this assignment does not recurse.
        /// </summary>
        private void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;

        }
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }
        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// IsValid takes the flag's new value directly and keeps it until the next text change or
        /// hidedata call.
        /// </summary>
        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }
        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }
        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        }
        /// <summary>
        /// FinTextColor has no explicit default, so the entry keeps its own colour until this
        /// property is set.
        /// </summary>
        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }
        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }
        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }
        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Setting FinErrorText here also runs the string overload above, which updates ErrorMessg
        /// and focuses the entry.
        /// </summary>
        private void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                ErrorLine.IsVisible = true;
                FinErrorText = "Please Enter Something";
            }
            else
            {
                ErrorLine.IsVisible = false;
            }
        }
        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }
        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinMpinEntryTwo)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Lets a binding move keyboard focus in either direction: true focuses the entry, false
        /// unfocuses it.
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
    }
}
