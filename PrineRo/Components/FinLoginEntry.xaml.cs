/*
 * Wraps an entry for a numeric login PIN with a caption label, a show/hide toggle and error and
 * validation lines, and exposes bindable properties that each push their new value into a child
 * view from a static change callback. Typing flows from the inner entry's TextChanged into
 * FinEntryText, which writes any trimmed or cleared text back to the entry and then sets IsValid
 * and the validation line colour. IsMandatory decides whether that validation runs at all.
 * FinErrorText and FinIsValid drive the error message and the error line.
 */
using PrineRo.ObvaTro;
using PrineRo.Helpers;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class FinLoginEntry : ContentView
    {
        /// <summary>
        /// True while the PIN is masked; eye flips it together with the icon glyph and IsPassword.
        /// </summary>
        bool flag { get; set; }
        /// <summary>
        /// Written by text edits and by IsMandatory changes; as a plain auto-property it raises no
        /// change notification, so bindings never see updates.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Assigning a handler subscribes it to the inner entry's Completed event, and each
        /// assignment adds another subscription; reading the property always returns null, so it
        /// serves only to attach handlers.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set { this.finEntry.Completed += value; }
        }

        public FinLoginEntry()
        {
            InitializeComponent();
            // Starts in the masked state, so the first call to eye reveals the PIN.
            flag = true;
            finEntry.Keyboard = Keyboard.Numeric;
            this.finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Toggles masking: when flag is true it unmasks the entry and swaps the icon glyph,
        /// otherwise it masks the entry again and restores the other glyph.
        /// </summary>
        public void eye(object sender, EventArgs e)
        {
            if (flag)
            {
                this.eye_pass.Text = "\uF06E";
                finEntry.IsPassword = false;
                flag = false;
            }
            else
            {
                this.eye_pass.Text = "\uF070";
                this.finEntry.IsPassword = true;
                flag = true;
            }
        }

        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stamps FinUPIData.setOlderDate with the time of every edit, including the empty one
            // after the field is cleared.
            FinUPIData.setOlderDate = DateTime.Now;

            // Copies the typed text into the bindable property; OnTextChanged then writes it back
            // into the entry, which is the same value on a normal keystroke.
            FinEntryText = e.NewTextValue;
            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // With a PINLength of 4, typing "12345" stores "1234"; writing that back into the
                // entry raises TextChanged again for the shortened text.
                if (e.NewTextValue.Length > FinUPIData.PINLength)
                {
                    this.FinEntryText = e.NewTextValue.Substring(0, FinUPIData.PINLength);
                }
                else if (e.NewTextValue.Contains("."))
                {
                    // Only checked when the text is not too long; clearing the text re-enters this
                    // handler through the empty branch.
                    this.FinEntryText = "";
                }
                this.finEntry.Focus();
                if (IsMandatory)
                {
                    // The pattern is unanchored, so it passes whenever four consecutive digits
                    // appear anywhere: "1234" passes, while "12" and "1a23" fail.
                    if (System.Text.RegularExpressions.Regex.IsMatch(FinEntryText, @"[0-9]{4}"))
                    {
                        this.ValidationLine.BackgroundColor = Color.Transparent;
                        this.IsValid = true;
                    }
                    else
                    {
                        // Setting the error text also refocuses the entry through OnerrorChanged
                        // before the line turns red.
                        FinErrorText = "Valid PIN should be 4 digits";
                        this.ValidationLine.BackgroundColor = Color.Red;
                        this.IsValid = false;
                    }
                }
            }
            else
            {
                // An empty field hides the error line even when it is not mandatory; only
                // mandatory fields are then marked red and invalid.
                this.ErrorLine.IsVisible = false;
                if (IsMandatory)
                {
                    this.ValidationLine.BackgroundColor = Color.Red;
                    this.IsValid = false;
                }
            }
        }

        /// <summary>
        /// Bindable caption text; its callback shows myLabel only when the text is non-empty.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create(
      propertyName: "FinLabelText",
      returnType: typeof(string),
      declaringType: typeof(FinLoginEntry),
      defaultValue: "",
      defaultBindingMode: BindingMode.TwoWay,
      propertyChanged: OnLabelChanged);

        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }

        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            FinLoginEntry par = (FinLoginEntry)bindable;
            par.OnlablChanged((string)oldValue, (string)newValue);
        }

        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = false;
            }
            else
                myLabel.IsVisible = true;
        }

        /// <summary>
        /// Its change callback, named OnPointSizeChanged, only copies the new value into the
        /// entry's placeholder.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(
          propertyName: "FinPlaceholder",
          returnType: typeof(string),
          declaringType: typeof(FinLoginEntry),
          defaultValue: "Enter Placeholder",
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: OnPointSizeChanged);


        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            FinLoginEntry par = (FinLoginEntry)bindable;
            par.OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        void OnPointSizeChanged(string oldValue, string newValue)
        {
            this.finEntry.Placeholder = newValue;
        }

        /// <summary>
        /// Binds two-way by default, so text typed into the entry reaches the bound source through
        /// FinEntry_TextChanged.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(
         propertyName: "FinEntryText",
         returnType: typeof(string),
         declaringType: typeof(FinLoginEntry),
         defaultValue: default(string),
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: OnEntryChanged);

        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }

        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            FinLoginEntry par = (FinLoginEntry)bindable;
            par.OnTextChanged((string)oldValue, (string)newValue);
        }

        void OnTextChanged(string oldValue, string newValue)
        {
            this.finEntry.Text = newValue;
            // Reassigns the value the property already holds, so the bindable system does not
            // raise this callback again and no loop forms.
            this.FinEntryText = newValue;
        }

        public static readonly BindableProperty _isMandatory = BindableProperty.Create(
          propertyName: "IsMandatory",
          returnType: typeof(bool),
          declaringType: typeof(FinLoginEntry),
          defaultValue: default(bool),
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: OnMandatoryChanged);

        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            FinLoginEntry par = (FinLoginEntry)bindable;
            par.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // Not mandatory always yields true; when mandatory, "12" yields false and "1234"
            // yields true. This runs only when IsMandatory actually changes, so later edits
            // re-validate through FinEntry_TextChanged.
            this.IsValid = !newValue || (!string.IsNullOrEmpty(FinEntryText) && System.Text.RegularExpressions.Regex.IsMatch(FinEntryText, @"[0-9]{4}"));
        }

        public static readonly BindableProperty _textColor = BindableProperty.Create(
        propertyName: "FinTextColor",
        returnType: typeof(Color),
        declaringType: typeof(FinLoginEntry),
        defaultValue: default(Color),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnTextColor);

        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            FinLoginEntry par = (FinLoginEntry)bindable;
            par.OnTextColor((Color)oldValue, (Color)newValue);
        }

        void OnTextColor(Color oldValue, Color newValue)
        {
            this.finEntry.TextColor = newValue;
        }

        public static readonly BindableProperty _errorText = BindableProperty.Create(
          propertyName: "FinErrorText",
          returnType: typeof(string),
          declaringType: typeof(FinLoginEntry),
          defaultValue: "",
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: OnErrorChanged);

        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }

        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            FinLoginEntry par = (FinLoginEntry)bindable;
            par.OnerrorChanged((string)oldValue, (string)newValue);
        }

        void OnerrorChanged(string oldValue, string newValue)
        {
            this.ErrorMessg.Text = newValue;
            // Every change to the error text, including clearing it, pulls focus back to the
            // entry.
            this.finEntry.Focus();
        }

        public static readonly BindableProperty _validText = BindableProperty.Create(
        propertyName: "FinIsValid",
        returnType: typeof(bool),
        declaringType: typeof(FinLoginEntry),
        defaultValue: default(bool),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnIsValidChanged);

        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }

        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            FinLoginEntry par = (FinLoginEntry)bindable;
            par.OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// A true FinIsValid shows the error line with a prompt message, and false hides the line
        /// and clears the message; each path goes on to set FinErrorText, which refocuses the
        /// entry.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.ErrorLine.IsVisible = true;
                this.FinErrorText = "Please Enter Something";
            }
            else
            {
                this.ErrorLine.IsVisible = false;
                this.FinErrorText = "";
            }
        }
    }
}
