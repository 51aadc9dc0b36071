/*
 * Wraps a numeric entry with a caption label, an error line and an error message, and exposes
 * bindable properties whose change callbacks push values into those inner views. Typing flows from
 * the entry's TextChanged handler into FinEntryText, whose callback passes it through
 * MainUtility.PrepareAmount and resets the entry colour. For mandatory fields the same handler
 * checks the amount pattern and sets IsValid and the red validation line. IsValid is a plain
 * property written by that handler and by the IsMandatory callback. Any change to FinErrorText
 * also moves focus into the entry.
 */
using PrineRo.ObvaTro;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PrineRo.Helpers;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewFinAmount : ContentView
    {
        /// <summary>
        /// Each callback here runs only when the stored value actually changes, not for the
        /// default, so a default such as the placeholder text reaches the inner entry only once the
        /// property is assigned.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create(propertyName: "FinLabelText",
             returnType: typeof(string),
            declaringType: typeof(NewFinAmount),
            defaultValue: "",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnLabelChanged);

        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(propertyName: "FinPlaceholder",
             returnType: typeof(string),
             declaringType: typeof(NewFinAmount),
             defaultValue: "Enter Placeholder",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnPointSizeChanged);

		public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(propertyName: "FinEntryText",
			returnType: typeof(string),
			declaringType: typeof(NewFinAmount),
			defaultValue: null,
			defaultBindingMode: BindingMode.TwoWay,
			propertyChanged: OnEntryChanged);

		/// <summary>
		/// Plain property with no change notification; non-mandatory input never changes it.
		/// </summary>
		public bool IsValid { get; set; }

		//IsMandatory
		public static readonly BindableProperty _isMandatory = BindableProperty.Create(propertyName: "IsMandatory",
            returnType: typeof(bool),
            declaringType: typeof(NewFinAmount),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnMandatoryChanged);

        public static readonly BindableProperty _textColor = BindableProperty.Create(propertyName: "FinTextColor",
             returnType: typeof(Color),
             declaringType: typeof(NewFinAmount),
             defaultValue: default(Color),
             defaultBindingMode: BindingMode.TwoWay,
             propertyChanged: OnTextColor);

        public static readonly BindableProperty _errorText = BindableProperty.Create(propertyName: "FinErrorText",
            returnType: typeof(string),
            declaringType: typeof(NewFinAmount),
            defaultValue: "",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnErrorChanged);

        /// <summary>
        /// Its callback shows the error line with a prompt when set true, and hides it and clears
        /// the message when set false; it does not touch IsValid.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(propertyName: "FinIsValid",
             returnType: typeof(bool),
             declaringType: typeof(NewFinAmount),
             defaultValue: false,
             defaultBindingMode: BindingMode.TwoWay,
             propertyChanged: OnIsValidChanged);

        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(propertyName: "FinIsEnabled",
             returnType: typeof(bool),
             declaringType: typeof(NewFinAmount),
             defaultValue: true,
             defaultBindingMode: BindingMode.TwoWay,
             propertyChanged: OnIsEnabledChanged);

        public static readonly BindableProperty _focusText = BindableProperty.Create(propertyName: "FinFocus",
            returnType: typeof(bool),
            declaringType: typeof(NewFinAmount),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsFocusChanged);

        public static readonly BindableProperty _checkedProperty = BindableProperty.Create(propertyName: "FinIsChecked",
            returnType: typeof(bool),
            declaringType: typeof(NewFinAmount),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsCheckedChanged);

        public static readonly BindableProperty _visibleProperty = BindableProperty.Create(propertyName: "FinIsVisible",
            returnType: typeof(bool),
            declaringType: typeof(NewFinAmount),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnIsVisibleChanged);

        /// <summary>
        /// Assigning attaches the handler to the inner entry's Completed event; each assignment
        /// adds another subscription, none is removed, and reading always gives null.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set
            {
                finEntry.Completed += value;
            }
        }

		public NewFinAmount()
        {
            // Named children such as finEntry exist only after this call, so it must come before
            // the keyboard and handler setup.
            InitializeComponent();
            finEntry.Keyboard = Keyboard.Numeric;
            finEntry.TextChanged += FinEntry_TextChanged;

		}

        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Records the current time in shared static data on every keystroke.
            FinUPIData.setOlderDate = DateTime.Now;
            // Empty text makes the caption transparent rather than hidden, so it keeps its place
            // in the layout.
            if (e.NewTextValue.Length == 0)
                myLabel.TextColor = Color.Transparent;
            else
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
            // This assignment fires OnTextChanged, which can reassign the value through
            // PrepareAmount before the checks below read it.
            this.FinEntryText = e.NewTextValue;
            if(this.FinEntryText != null && this.FinEntryText.Length>0)
            {
                // Only mandatory fields are checked; for others non-empty text changes nothing
                // beyond the caption colour.
                if (IsMandatory)
                {
					// Accepts up to 13 digits, optionally followed by a dot and up to two
					// decimals: "1234.56" passes, while "12.345" and "1,5" fail.
					if (Regex.IsMatch(this.FinEntryText, @"^(\d{0,13}|(\d))(\.\d{0,2})?$") || this.FinEntryText.Length == 0)
                    {
                        try
                        {
                            // Converts the entry's own text; if this throws, the exception is
                            // swallowed and the error line, validation line and IsValid keep their
                            // previous state.
                            var check = Convert.ToDouble(finEntry.Text);
                            ErrorLine.IsVisible = false;
                            ValidationLine.BackgroundColor = Color.Transparent;
                            IsValid = true;


                        }
                        catch { }

                    }
                    else
                    {
                        if(!Regex.IsMatch(this.FinEntryText, @"^(\d{0,13}|(\d))(\.\d{0,2})?$"))
                            FinErrorText = "Enter Valid Amount.";
                        ErrorLine.IsVisible = true;
                        ValidationLine.BackgroundColor = Color.Red;
                        IsValid = false;
                        return;
                    }
                }
            }
            else
            {
                // Clearing the text hides the error but leaves IsValid and the validation line
                // colour as they were.
                ErrorLine.IsVisible = false;
            }
        }

		public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }

        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((NewFinAmount)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }

        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;

            // An empty or null caption hides the label entirely.
            if (string.IsNullOrEmpty(newValue))
                myLabel.IsVisible = false;
            else
                myLabel.IsVisible = true;

        }

		public string FinPlaceholder
		{
			get { return (string)GetValue(FinPlaceholderProperty); }
			set { SetValue(FinPlaceholderProperty, value); }
		}

		static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);
		}

		void OnPointSizeChanged(string oldValue, string newValue)
		{
			// The callback named OnPointSizeChanged only copies the placeholder text into the
			// entry.
			finEntry.Placeholder = newValue;
		}

		public string FinEntryText
		{
			get { return (string)GetValue(FinEntryTextProperty); }
			set { SetValue(FinEntryTextProperty, value); }
		}

		static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnTextChanged((string)oldValue, (string)newValue);
		}

		void OnTextChanged(string oldValue, string newValue)
		{
            // Reassigns from inside its own change callback; since an equal value raises no
            // callback, the chain stops once PrepareAmount returns its input unchanged.
            FinEntryText = MainUtility.PrepareAmount(newValue);
            // Runs on every text change, so it overrides any colour set through FinTextColor.
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

		public bool IsMandatory
		{
			get { return (bool)GetValue(_isMandatory); }
			set { SetValue(_isMandatory, value); }
		}

		static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
		}

		void OnMandatoryChanged(bool oldValue, bool newValue)
		{
			// Not mandatory means always valid; otherwise the current text must be non-empty and
			// match the amount pattern, e.g. turning IsMandatory on with "12.5" gives true and
			// with "" gives false.
			IsValid = !newValue || (!string.IsNullOrEmpty(FinEntryText) && Regex.IsMatch(FinEntryText, @"^(\d{0,13}|(\d))(\.\d{0,2})?$"));
		}

		public Color FinTextColor
		{
			get { return (Color)GetValue(_textColor); }
			set { SetValue(_textColor, value); }
		}

		static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnTextColor((Color)oldValue, (Color)newValue);
		}

		void OnTextColor(Color oldValue, Color newValue)
		{
			// Can later be overwritten by the colour set in OnTextChanged on the next text change.
			finEntry.TextColor = newValue;
		}

		public string FinErrorText
		{
			get { return (string)GetValue(_errorText); }
			set { SetValue(_errorText, value); }
		}

		static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnerrorChanged((string)oldValue, (string)newValue);
		}

		void OnerrorChanged(string oldValue, string newValue)
		{
			ErrorMessg.Text = newValue;
			// Focus moves on every change, including when the message is cleared to an empty
			// string.
			finEntry.Focus();
		}

		public bool FinIsValid
		{
			get { return (bool)GetValue(_validText); }
			set { SetValue(_validText, value); }
		}

		static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
		}

		/// <summary>
		/// Public, so it can also be called directly; it writes FinErrorText, which in turn focuses
		/// the entry.
		/// </summary>
		public void OnerrorChanged(bool oldValue, bool newValue)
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

		public bool FinIsEnabled
		{
			get { return (bool)GetValue(_enabledProperty); }
			set { SetValue(_enabledProperty, value); }
		}

		static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
		}

		void OnenabledChanged(bool oldValue, bool newValue)
		{
			// Mirrors the value straight into the inner entry.
			if (newValue)
				finEntry.IsEnabled = true;
            else
                finEntry.IsEnabled = false;
        }

		public bool FinFocus
		{
			get { return (bool)GetValue(_focusText); }
			set { SetValue(_focusText, value); }
		}

		static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OnfocusChanged((bool)oldValue, (bool)newValue);
		}

		void OnfocusChanged(bool oldValue, bool newValue)
		{
			// Acts only on a change, so setting true twice focuses once; reset to false first to
			// focus again.
			if (newValue)
				finEntry.Focus();
			else
				finEntry.Unfocus();
		}

		public bool FinIsChecked
		{
			get { return (bool)GetValue(_checkedProperty); }
			set { SetValue(_checkedProperty, value); }
		}

		static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewFinAmount)bindable).OncheckedChanged((bool)oldValue, (bool)newValue);
		}

		void OncheckedChanged(bool oldValue, bool newValue)
		{
			// Only false has an effect, hiding the error line; setting true does not show it
			// again.
			if (!newValue)
			{
				ErrorLine.IsVisible = false;
			}
        }

        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }

        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((NewFinAmount)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
        }

        void OnvisibleChanged(bool oldValue, bool newValue)
        {
            // Hides or shows the whole stack, including caption, entry and error views.
            if (newValue)
                MainStack.IsVisible = true;
            else
                MainStack.IsVisible = false;
        }
    }
}
