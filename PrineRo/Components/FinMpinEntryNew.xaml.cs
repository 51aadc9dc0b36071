/*
 * A Xamarin.Forms view that wraps a numeric, masked PIN entry and reports whether the typed PIN is
 * valid. Each bindable property has a static callback that casts the owner back to this view and
 * calls an instance handler, which pushes the new value onto a XAML child: myLabel, finEntry,
 * ErrorMessg, ErrorLine or ValidationLine. Typing raises finEntry.TextChanged, which mirrors the
 * text into the two-way FinEntryText, trims it to FinUPIData.PINLength and, when IsMandatory is
 * set, validates it and sets the plain IsValid flag and the error visuals. Setting FinEntryText
 * writes back into finEntry, so a trimmed value passes through the text handler a second time.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using System.Net.NetworkInformation;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinMpinEntryNew : ContentView
    {
        #region Label
        /// <summary>
        /// Two-way label text, default "". Changes reach myLabel only through OnLabelChanged.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create(propertyName: "FinLabelText", returnType: typeof(string), declaringType: typeof(FinMpinEntryNew), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnLabelChanged);

        /// <summary>
        /// The same static-to-instance forwarding pattern is used by every bindable property in
        /// this view.
        /// </summary>
        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnlablChanged((string)oldValue, (string)newValue);
        }
        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            // The label is left visible whether the new text is empty or not.
            if (String.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = true;
            }
            else
            {
                myLabel.IsVisible = true;
            }
        }

        public string FinLabelText
        {
            get => (string)GetValue(_labelText);
            set => SetValue(_labelText, value);
        }

        #endregion

        #region Placeholder
        /// <summary>
        /// Bindable callbacks do not run for the default value, so "Enter Placeholder" reaches
        /// finEntry only if the property is assigned.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(propertyName: "FinPlaceholder", returnType: typeof(string), declaringType: typeof(FinMpinEntryNew), defaultValue: "Enter Placeholder", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnPointSizeChanged);

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }

        public string FinPlaceholder
        {
            get => (string)GetValue(FinPlaceholderProperty);
            set => SetValue(FinPlaceholderProperty, value);
        }

        #endregion

        #region EntryEnter

        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(propertyName: "FinEntryText", returnType: typeof(string), declaringType: typeof(FinMpinEntryNew), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnEntryChanged);

        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnTextChanged((string)oldValue, (string)newValue);
        }
        void OnTextChanged(string oldValue, string newValue)
        {
            // Assigning finEntry.Text raises TextChanged, so a value bound from outside is trimmed
            // and validated by FinEntry_TextChanged like typed input.
            finEntry.Text = newValue;
            // SetValue with an unchanged value raises no further property change, so this call
            // does not recurse.
            FinEntryText = newValue;
        }
        public string FinEntryText
        {
            get => (string)GetValue(FinEntryTextProperty);
            set => SetValue(FinEntryTextProperty, value);
        }

        #endregion

        #region Mandatory
        public static readonly BindableProperty _isMandatory = BindableProperty.Create(propertyName: "IsMandatory", returnType: typeof(bool), declaringType: typeof(FinMpinEntryNew), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // A mandatory field starts invalid and an optional one starts valid. This matches the
            // empty-text branch of FinEntry_TextChanged.
            IsValid = !newValue;
        }
        public bool IsMandatory
        {
            get => (bool)GetValue(_isMandatory);
            set => SetValue(_isMandatory, value);
        }
        #endregion

        #region TextColor

        public static readonly BindableProperty _textColor = BindableProperty.Create(propertyName: "FinTextColor", returnType: typeof(Color), declaringType: typeof(FinMpinEntryNew), defaultValue: default(Color), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnTextColor);

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnTextColor((Color)oldValue, (Color)newValue);
        }
        void OnTextColor(Color oldValue, Color newValue)
        {
            finEntry.TextColor = newValue;
        }
        public Color FinTextColor
        {
            get => (Color)GetValue(_textColor);
            set => SetValue(_textColor, value);
        }
        #endregion

        #region ErrorBinding

        public static readonly BindableProperty _errorText = BindableProperty.Create(propertyName: "FinErrorText", returnType: typeof(string), declaringType: typeof(FinMpinEntryNew), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnErrorChanged);


        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnerrorChanged((string)oldValue, (string)newValue);
        }
        void OnerrorChanged(string oldValue, string newValue)
        {
            // Every change of the error text also moves focus back to the entry, including the
            // message set while the user is typing.
            ErrorMessg.Text = newValue;
            finEntry.Focus();

        }
        public string FinErrorText
        {
            get => (string)GetValue(_errorText);
            set => SetValue(_errorText, value);
        }

        #endregion

        #region IsValid

        public static readonly BindableProperty _validText = BindableProperty.Create(propertyName: "FinIsValid", returnType: typeof(bool), declaringType: typeof(FinMpinEntryNew), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsValidChanged);

        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// True shows the error line with a generic message. False hides the line but leaves the
        /// last message text in ErrorMessg.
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
            }
        }
        public bool FinIsValid
        {
            get => (bool)GetValue(_validText);
            set => SetValue(_validText, value);
        }

        #endregion

        #region IsFocused

        public static readonly BindableProperty _focusText = BindableProperty.Create(propertyName: "FinFocus", returnType: typeof(bool), declaringType: typeof(FinMpinEntryNew), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsFocusChanged);

        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinMpinEntryNew)bindable;

            control.OnfocusChanged((bool)oldValue, (bool)newValue);
        }


        /// <summary>
        /// Pushes the bound focus state onto the entry. The entry's own focus changes are not
        /// written back to FinFocus.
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
        public bool FinFocus
        {
            get => (bool)GetValue(_focusText);
            set => SetValue(_focusText, value);
        }

        #endregion
        /// <summary>
        /// A plain property with no change notification. It is set by OnMandatoryChanged and
        /// FinEntry_TextChanged, and callers read it after input.
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Each assignment adds one more handler to finEntry.Completed. Handlers are not replaced.
        /// </summary>
        public EventHandler CompletedChanged
        {
            set { finEntry.Completed += value; }
            get { return null; }
        }






        public FinMpinEntryNew()
        {
            // finEntry exists only after InitializeComponent, so the keyboard, masking and
            // TextChanged subscription must follow it.
            InitializeComponent();
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.IsPassword = true;
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Forces both FinIsValid callbacks in order. If FinIsValid was false, the true pass sets
        /// "Please Enter Something" as the error text, which also focuses the entry. The false pass
        /// then hides ErrorLine. If it was already true, only the hiding pass runs.
        /// </summary>
        public void hidedata()
        {
            this.FinIsValid = true;
            this.FinIsValid = false;
        }
        private async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.NewTextValue.Length == 0)
                {
                    myLabel.TextColor = Color.FromHex(PrineRo.ObvaTro.FinUPIData.PrimaryColor);
                }
                else
                {
                    myLabel.TextColor = Color.FromHex(PrineRo.ObvaTro.FinUPIData.PrimaryColor);
                }
            }
            catch (Exception ex)
            {
            }

            // Mirrors the raw text first. The trim or clear below may overwrite it, and that write
            // is fed back into finEntry.
            FinEntryText = e.NewTextValue;
            if (!String.IsNullOrEmpty(FinEntryText))
            {
                // With PINLength 4, "12345" becomes "1234". The write-back raises TextChanged
                // again, so validation also runs on "1234".
                if (e.NewTextValue.Length > FinUPIData.PINLength)
                {
                    FinEntryText = e.NewTextValue.Substring(0, FinUPIData.PINLength);
                }
                else
                if (e.NewTextValue.Contains("."))
                {
                    FinEntryText = "";
                }
                finEntry.Focus();

                // Only mandatory fields get digit validation. For an optional field, IsValid keeps
                // its earlier value while text is present.
                if (IsMandatory == true)
                {
                    // The pattern is built from PINLength. With PINLength 4 it is ^[0-9]{4}$, so
                    // "1234" passes while "123" and "12a4" fail.
                    if (Regex.IsMatch(FinEntryText, "^[0-9]{" + FinUPIData.PINLength.ToString() + "}$"))
                    {
                        ErrorLine.IsVisible = false;
                        ValidationLine.BackgroundColor = Color.Transparent;
                        IsValid = true;
                    }
                    else
                    {
                        // The error text setter also calls finEntry.Focus.
                        FinErrorText = ("Valid PIN should be " + FinUPIData.PINLength.ToString() + " digits");
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                    }
                }

            }
            else
            {
                // Empty input clears the error visuals. It counts as valid only when the field is
                // optional.
                ErrorLine.IsVisible = false;
                ValidationLine.BackgroundColor = Color.Transparent;
                IsValid = !IsMandatory;
            }




        }



    }
}
