/*
 * Wraps a numeric, masked entry in a reusable view that accepts a seven-digit code and shows a
 * label, a red validation line and an error message. Every text change goes through
 * FinEntry_TextChanged, which rejects a dot, trims the text to seven characters when IsMandatory
 * is set, and checks it against a seven-digit pattern to set IsValid and the error visuals. Typed
 * text is pushed into the two-way FinEntryText property, whose change callback writes it back into
 * the inner entry, so trimming or reverting starts another TextChanged pass. The other bindable
 * properties each pass one value to the inner entry, label or error line through a static callback
 * that casts the bindable to this type.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinMmidEntry : ContentView
    {
        /// <summary>
        /// All bindable properties default to two-way binding, so values the control writes itself,
        /// such as FinEntryText, flow back to a bound source. Their callbacks run only when the
        /// stored value actually changes.
        /// </summary>
        static readonly BindableProperty _labelText = BindableProperty.Create(nameof(FinLabelText), typeof(string), typeof(FinMmidEntry), "",BindingMode.TwoWay, propertyChanged: OnLabelChanged);
        /// <summary>
        /// The callback named OnPointSizeChanged copies the value into the inner entry's
        /// placeholder.
        /// </summary>
        static readonly BindableProperty _placeholder = BindableProperty.Create(nameof(FinPlaceholder), typeof(string), typeof(FinMmidEntry), "Enter Placeholder", BindingMode.TwoWay,propertyChanged: OnPointSizeChanged);
        static readonly BindableProperty _EntryText = BindableProperty.Create(nameof(FinEntryText), typeof(string), typeof(FinMmidEntry), null, BindingMode.TwoWay,propertyChanged: OnEntryChanged);
        static readonly BindableProperty _isMandatory = BindableProperty.Create(propertyName: nameof(IsMandatory),returnType:typeof(bool), declaringType: typeof(FinMmidEntry), defaultValue:false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);
        static readonly BindableProperty _textColor = BindableProperty.Create(propertyName: nameof(FinTextColor), returnType: typeof(Color), declaringType: typeof(FinMmidEntry), defaultValue: default(Color), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTextColor);
        static readonly BindableProperty _errorText = BindableProperty.Create(propertyName: nameof(FinErrorText),returnType:typeof(string), declaringType: typeof(FinMmidEntry), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnErrorChanged);
        /// <summary>
        /// FinIsValid is separate from the plain IsValid property: it drives the error line and
        /// message through its callback, and the typing validation does not set it.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(propertyName: nameof(FinIsValid),returnType:typeof(bool),declaringType: typeof(FinMmidEntry),defaultValue:false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsValidChanged);
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(propertyName: nameof(FinIsEnabled), returnType: typeof(bool), declaringType: typeof(FinMmidEntry), defaultValue: true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
        public static readonly BindableProperty _focusText = BindableProperty.Create(propertyName: nameof(FinFocus),returnType:typeof(bool),declaringType: typeof(FinMmidEntry), defaultValue:false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);

        /// <summary>
        /// Defaults to true, which matches the masking the constructor turns on.
        /// </summary>
        public static readonly BindableProperty FinIsPassProperty = BindableProperty.Create(propertyName: nameof(FinIsPass), returnType: typeof(bool), declaringType: typeof(FinMmidEntry), defaultValue: true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsPassChanged);


        /// <summary>
        /// Plain property with no change notification, written by FinEntry_TextChanged and
        /// OnMandatoryChanged, so bindings to it are not told when it changes.
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Assigning a handler subscribes it to the inner entry's Completed event. Each assignment
        /// adds another subscription and none is removed, and reading always returns null.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set { finEntry.Completed += value;}
        }
        /// <summary>
        /// Same pattern as CompletedChanged: assigning subscribes to the inner entry's Focused
        /// event, and reading returns null.
        /// </summary>
        public EventHandler<FocusEventArgs> FinFocused
        {
            get { return null; }
            set { finEntry.Focused += value; }
        }

        /// <summary>
        /// The colour, numeric keyboard and masking are set after InitializeComponent, so they
        /// replace whatever the XAML set on finEntry. The TextChanged subscription drives all
        /// validation.
        /// </summary>
        public FinMmidEntry()
        {
            InitializeComponent();
            finEntry.TextColor = Color.FromHex(PrineRo.ObvaTro.FinUPIData.EntryTextColor);
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.IsPassword = true;
             finEntry.TextChanged += FinEntry_TextChanged;
        }

        private async void FinEntry_TextChanged (object sender, TextChangedEventArgs e)
        {
            // Stamps the current time into the shared FinUPIData on every text change, including
            // changes caused by the control writing its own text back.
            ObvaTro.FinUPIData.setOlderDate = DateTime.Now;

            // The label is coloured transparent rather than hidden, so it keeps its place in the
            // layout while the entry is empty.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
            }
            else { myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor); }

            // Writing FinEntryText runs OnTextChanged, which sets finEntry.Text. With identical
            // text the entry raises no further TextChanged, so this does not loop.
            FinEntryText = e.NewTextValue;
            // Example: old "123", new "123." gives FinEntryText "123". The entry text is reset,
            // and this handler runs again with "123".
            if (FinEntryText != null && FinEntryText.Contains("."))
            {
                FinEntryText = e.OldTextValue;

            }
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // When IsMandatory is false, non-empty text is neither trimmed nor checked, and
                // IsValid keeps its previous value.
                if (IsMandatory)
                {
                    // Example: typing an eighth digit into "1234567" gives "12345678". The text is
                    // cut to "1234567" and written back to the entry, and this pass then checks
                    // the trimmed value.
                    if(e.NewTextValue.Length>7)
                    {
                        FinEntryText = e.NewTextValue.Substring(0, 7);
                    }
                    // Exactly seven characters from 0 to 9 pass. "123456" fails and shows the red
                    // line and the message.
                    if (Regex.IsMatch(FinEntryText, "^[0-9]{7}$"))
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        // Changing FinErrorText runs its callback, which also focuses the entry.
                        // Repeated failures set the same text, so that callback runs only on the
                        // first failure.
                        FinErrorText = "MMID should be 7 digits";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }

                }
            }
            else
            {
                // Empty text clears the error visuals and always leaves IsValid false, whatever
                // IsMandatory is.
                ErrorLine.IsVisible = false;
                ValidationLine.BackgroundColor = Color.Transparent;
                IsValid = false;
            }
        }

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
            (bindable as FinMmidEntry).OnlablChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// An empty or null label text hides the label entirely, unlike the transparent colour used
        /// while the entry is empty.
        /// </summary>
        private void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            if(string.IsNullOrEmpty(newValue))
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
            get
            {
                return (string)GetValue(_placeholder);
            }
            set
            {
                SetValue(_placeholder, value);
            }
        }
        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinMmidEntry).OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Only the placeholder is set here; the parameter names have no effect.
        /// </summary>
        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }

        public string FinEntryText
        {
            get
            {
                return (string)GetValue(_EntryText);
            }
            set
            {
                SetValue(_EntryText, value);
            }
        }
        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinMmidEntry).OnTextChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Pushes the bound text into the inner entry. Setting FinEntryText again to the same value
        /// does not re-enter this callback. The text colour is reset to a fixed colour on every
        /// change, replacing the colour from the constructor or from FinTextColor.
        /// </summary>
        private void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex("#cf1d52");
        }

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
            (bindable as FinMmidEntry).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // Recomputes IsValid without waiting for typing. For example, with text "1234567",
            // setting IsMandatory to true gives true and setting it to false gives false.
            IsValid = newValue && !string.IsNullOrEmpty(FinEntryText) && Regex.IsMatch(FinEntryText, "^[0-9]{7}$");
        }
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
            (bindable as FinMmidEntry).OnTextColor((Color)oldValue, (Color)newValue);
        }
        private void OnTextColor(Color oldValue, Color newValue)
        {
            // A later FinEntryText change replaces this colour with the fixed colour in
            // OnTextChanged.
            finEntry.TextColor = newValue;
        }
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
            (bindable as FinMmidEntry).OnerrorChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Every change of the message, including clearing it, moves focus to the entry.
        /// </summary>
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }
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
            (bindable as FinMmidEntry).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// True shows the error line with a fixed message, and false hides it and clears the
        /// message. Both go through FinErrorText, so the string callback updates ErrorMessg and
        /// focuses the entry.
        /// </summary>
        private void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                ErrorLine.IsVisible = true;
                FinErrorText = "Please Enter valid MMID";
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }
        public bool FinIsEnabled
        {
            get
            {
                return (bool)GetValue(_enabledProperty);
            }
            set
            {
                //Set the Value to Property passed as bindable property
                SetValue(_enabledProperty, value);
            }
        }
        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinMmidEntry).OnenabledChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// The callback runs only on a change, so the entry's own enabled state applies until
        /// FinIsEnabled is first set to false.
        /// </summary>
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
        public bool FinFocus
        {
            get
            {
                return (bool)GetValue(_focusText);
            }
            set
            {
                //Set the Value to Property passed as bindable property
                SetValue(_focusText, value);
            }
        }
        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinMmidEntry).OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// False removes focus. Because the callback runs only on a change, setting true twice in a
        /// row focuses only once.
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

        public bool FinIsPass
        {
            get
            {
                return (bool)GetValue(FinIsPassProperty);
            }
            set
            {
                //Set the Value to Property passed as bindable property
                SetValue(FinIsPassProperty, value);
            }
        }
        private static void OnIsPassChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FinMmidEntry).OnpassChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Both branches assign the same value, so the entry's masking always follows FinIsPass.
        /// </summary>
        private void OnpassChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                finEntry.IsPassword = newValue;
            }
            else
            {
                finEntry.IsPassword = newValue;
            }

        }
    }
}
