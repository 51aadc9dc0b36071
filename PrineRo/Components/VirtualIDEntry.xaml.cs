/*
 * Wraps an Entry with a caption label, an error line, an error message and a validation line,
 * exposing each setting as a bindable property whose change callback copies the value onto the
 * inner controls. Typing flows from the entry's TextChanged handler into FinEntryText, recolours
 * the caption and, when IsMandatory is set, shows or hides the error line. Error text and validity
 * are linked: setting FinIsValid writes FinErrorText, whose callback updates the message label and
 * moves focus to the entry. Callbacks run only when a property's value actually changes, so
 * defaults are not pushed onto the controls until a different value is set.
 */
using System;
using PrineRo.ObvaTro;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VirtualIDEntry : ContentView
    {

        /// <summary>
        /// Set only by OnMandatoryChanged, which copies the new IsMandatory value here, so it
        /// follows the last mandatory setting.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Assigning adds the handler to the inner entry's Completed event; assigning twice
        /// subscribes twice, no handler is removed here, and reading always returns null.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get => null;
            set => finEntry.Completed += value;
        }

        public VirtualIDEntry()
        {
            InitializeComponent();

            // Starting text colour from the shared hex value; a later FinTextColor change replaces
            // it.
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
            finEntry.Keyboard = Keyboard.Email;
            // The handler keeps FinEntryText and the caption colour in step with what the user
            // types.
            finEntry.TextChanged += FinEntry_TextChanged;
        }
        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This runs OnTextChanged, which writes the same string back to the entry; because the
            // value is equal, neither the entry nor the property raises another change, so the
            // round trip stops here.
            FinEntryText = e.NewTextValue;
            // If NewTextValue is null, reading Length throws and the catch leaves the caption
            // colour as it was; otherwise an empty box makes the caption transparent and any text
            // shows it in the primary colour.
            try
            {
                if (e.NewTextValue.Length == 0)
                {
                    myLabel.TextColor =Color.Transparent;
                }
                else
                {
                    myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
                }
            }
            catch (Exception)
            {
                /*ignored*/
            }
            if (IsMandatory)
            {
                // Only whitespace-only text reaches the error branch, because this test already
                // skips null and empty text and leaves the error state untouched: for "" nothing
                // changes, for "  " the error line and red validation line appear, and for "a"
                // both are cleared.
                if (!string.IsNullOrEmpty(FinEntryText))
                {
                    if (string.IsNullOrEmpty(FinEntryText) || string.IsNullOrWhiteSpace(FinEntryText))
                    {
                        ErrorLine.IsVisible = true;
                        // Setting this runs OnerrorChanged(string), which also focuses the entry.
                        FinErrorText = "This Field Should Not Be Empty.";
                        ValidationLine.BackgroundColor = Color.Red;
                    }
                    else
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                    }
                }
            }

        }

        #region label
        /// <summary>
        /// Default is an empty string; until it is set to something else the caption keeps its XAML
        /// text and visibility.
        /// </summary>
        public static readonly BindableProperty _labelText =
            BindableProperty.Create("FinLabelText", typeof(string), typeof(VirtualIDEntry), "",
                BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnLabelChanged), null, null);

        public string FinLabelText
        {
            get => (string) GetValue(_labelText);
            set => SetValue(_labelText, value);
        }

        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnlablChanged((string) oldValue, (string) newValue);
        }

        private void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            // Null or empty text hides the caption; any other text shows it.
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


        #region placeholder

        /// <summary>
        /// The default "Enter Placeholder" is not copied to the entry, since the callback runs only
        /// on a change; the entry keeps its XAML placeholder until this is set.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty =
            BindableProperty.Create("FinPlaceholder", typeof(string), typeof(VirtualIDEntry), "Enter Placeholder",
                BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnPointSizeChanged));


        public string FinPlaceholder
        {
            get => (string) GetValue(FinPlaceholderProperty);
            set => SetValue(FinPlaceholderProperty, value);
        }

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnPointSizeChanged((string) oldValue, (string) newValue);
        }

        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
         }

        #endregion

        #region Text

        /// <summary>
        /// Default null; kept in step with the entry both ways: the entry's TextChanged writes
        /// here, and setting this from outside writes the entry's Text.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty =
            BindableProperty.Create("FinEntryText", typeof(string), typeof(VirtualIDEntry), null,
                BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnEntryChanged));

        public string FinEntryText
        {
            get => (string) GetValue(FinEntryTextProperty);
            set => SetValue(FinEntryTextProperty, value);
        }

        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnTextChanged((string) oldValue, (string) newValue);
        }

        private void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            // Setting a bindable property to the value it already holds raises no change, so this
            // line does not recurse.
            FinEntryText = newValue;
        }

        #endregion

        #region mandatory

        /// <summary>
        /// Changes are mirrored into IsValid; FinEntry_TextChanged reads this flag to decide
        /// whether to check for whitespace-only text.
        /// </summary>
        public static readonly BindableProperty _isMandatory =
            BindableProperty.Create("IsMandatory", typeof(bool), typeof(VirtualIDEntry), false, BindingMode.OneWay,
                null, OnMandatoryChanged, null, null);

        public bool IsMandatory
        {
            get => (bool) GetValue(_isMandatory);
            set => SetValue(_isMandatory, value);
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnMandatoryChanged((bool) oldValue, (bool) newValue);
        }

        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }

        #endregion


        #region txtColor

        /// <summary>
        /// Only a change away from default(Color) reaches the entry, replacing the colour set in
        /// the constructor.
        /// </summary>
        public static readonly BindableProperty _textColor =
            BindableProperty.Create("FinTextColor", typeof(Color), typeof(VirtualIDEntry), default(Color),
                BindingMode.OneWay, null, OnTextColor, null, null);

        public Color FinTextColor
        {
            get => (Color) GetValue(_textColor);
            set => SetValue(_textColor, value);
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnTextColor((Color) oldValue, (Color) newValue);
        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }

        #endregion

        #region errorText

        public static readonly BindableProperty _errorText =
            BindableProperty.Create("FinErrorText", typeof(string), typeof(VirtualIDEntry), "",
                BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnErrorChanged));

        public string FinErrorText
        {
            get => (string) GetValue(_errorText);
            set => SetValue(_errorText, value);
        }

        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnerrorChanged((string) oldValue, (string) newValue);
        }

        /// <summary>
        /// Every change of the message, including clearing it, also moves focus to the entry.
        /// </summary>
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }

        #endregion

        #region isEnabled

        /// <summary>
        /// Default true; the callback forwards each change to the inner entry's IsEnabled.
        /// </summary>
        public static readonly BindableProperty _enabledProperty =
            BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(VirtualIDEntry), true,
                BindingMode.OneWay, null, OnIsEnabledChanged, null, null);

        public bool FinIsEnabled
        {
            get => (bool) GetValue(_enabledProperty);
            set => SetValue(_enabledProperty, value);
        }

        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnenabledChanged((bool) oldValue, (bool) newValue);
        }

        private void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
            {
                finEntry.IsEnabled = true;
            }
            else
            {
                finEntry.IsEnabled = false;
            }
        }

        #endregion

        #region isValid

        /// <summary>
        /// True shows the error line with a fixed message and false hides it and clears the
        /// message.
        /// </summary>
        public static readonly BindableProperty _validText =
            BindableProperty.Create("FinIsValid", typeof(bool), typeof(VirtualIDEntry), false,
                BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnIsValidChanged));

        public bool FinIsValid
        {
            get => (bool) GetValue(_validText);
            set => SetValue(_validText, value);
        }

        /// <summary>
        /// Dispatches to the bool overload of OnerrorChanged; the string overload handles
        /// FinErrorText.
        /// </summary>
        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnerrorChanged((bool) oldValue, (bool) newValue);
        }

        private void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
            {
                ErrorLine.IsVisible = true;
                // Writing FinErrorText runs its callback, so the message label updates and the
                // entry takes focus; the false branch clears the text, which also focuses the
                // entry when the text was non-empty.
                FinErrorText = "Please Enter Email_Id";
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }

        #endregion

        #region Focus

        /// <summary>
        /// Focus is applied only on a change, so setting true a second time does not refocus after
        /// the user has left the entry; a false in between is needed, and that itself calls
        /// Unfocus.
        /// </summary>
        public static readonly BindableProperty _focusText =
            BindableProperty.Create("FinFocus", typeof(bool), typeof(VirtualIDEntry), false,
                BindingMode.OneWay, null, OnIsFocusChanged);


        public bool FinFocus
        {
            get => (bool) GetValue(_focusText);
            set => SetValue(_focusText, value);
        }

        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((VirtualIDEntry) bindable).OnfocusChanged((bool) oldValue, (bool) newValue);
        }

        private void OnfocusChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
            {
                finEntry.Focus();
            }
            else
            {
                finEntry.Unfocus();
            }
        }

        #endregion
    }
}
