/*
 * Wraps a text entry, a caption label and an error line into one account-number field that pages
 * set up through bindable properties. Each bindable property has a static change callback that
 * casts the bindable object to this view and passes the change to an instance method, which copies
 * the value onto the inner controls. Typed text goes the other way. The TextChanged handler
 * filters and trims the text and writes it to FinEntryText, whose callback writes it back into the
 * entry. When IsMandatory is set, the handler then checks the text against a 10 to 20 digit
 * pattern and sets IsValid and the error line.
 */
namespace PrineRo.Components
{
    using Xamarin.Forms;
    using System;
    using PrineRo;
    using Xamarin.Forms.Xaml;

    [XamlFilePath("Components\\FinAccountEntry.xaml")]
    public partial class FinAccountEntry : ContentView
	{
        /// <summary>
        /// IsValid is a plain property, so bindings are not told when it changes. The mandatory
        /// check in the text handler sets it, and OnMandatoryChanged resets it.
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// Each assignment adds one more handler to the inner entry's Completed event. Reading the
        /// property gives null.
        /// </summary>
        public EventHandler CompletedChanged { get { return null; } set { finEntry.Completed += value; } }
        
        public FinAccountEntry()
        {
            InitializeComponent();
            
            // The hex colour strings come from the shared ObvaTro.FinUPIData and are parsed once,
            // here at construction.
            finEntry.TextColor = Color.FromHex(ObvaTro.FinUPIData.EntryTextColor);
            finEntry.Keyboard = Keyboard.Default;
            // The subscription has to follow InitializeComponent, because finEntry exists only
            // after the XAML is loaded.
            finEntry.TextChanged += FinEntry_TextChanged;
        }
        void FinEntry_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Every keystroke, edits made by this handler included, stamps the current time into
            // the shared setOlderDate.
            ObvaTro.FinUPIData.setOlderDate = DateTime.Now;
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor);
            }
            // Writing FinEntryText runs OnTextChanged, which copies the value into finEntry.Text.
            // If that value differs from what the entry shows, the entry raises TextChanged again
            // and this handler runs once more with the corrected text.
            this.FinEntryText = e.NewTextValue;
            // A dot is refused by going back to the previous text. For example, typing "12."
            // stores "12", which is pushed back into the entry. If the old text was null, the
            // empty string is used.
            if (this.FinEntryText != null && this.FinEntryText.Contains("."))
            {
                this.FinEntryText = e.OldTextValue ?? string.Empty;
            }
            if (!string.IsNullOrEmpty(this.FinEntryText))
            {
                // The length test uses the raw new text. A 21-character input stores its first 20
                // characters, and that write re-enters the handler with text of length 20.
                if (e.NewTextValue.Length > 20)
                {
                    this.FinEntryText = e.NewTextValue.Substring(0, 20);
                }
                if (this.IsMandatory)
                {
                    // Only 10 to 20 digits pass. For example, "12345" fails on length and
                    // "12345abcde" fails on the letters, while "1234567890" passes.
                    if (System.Text.RegularExpressions.Regex.IsMatch(this.FinEntryText, "^[0-9]{10,20}$") || this.FinEntryText.Length==0)
                    {
                        ErrorLine.IsVisible = false;
                        this.IsValid = true;
                    }
                    else
                    {
                        // Setting FinErrorText also moves focus back into the entry, through
                        // OnerrorChanged.
                        this.FinErrorText = "Please Enter Valid Account Number";
                        ErrorLine.IsVisible = true;
                        this.IsValid = false;
                    }
                }
            }
            else
            {
                // An emptied field hides the error line but leaves IsValid as it was last set.
                ErrorLine.IsVisible = false;
            }
        }

        public string FinLabelText 
		{
			get { return (string)GetValue(_labelText); }
			set { SetValue(_labelText, value); }
		}
		
		/// <summary>
		/// The caption starts empty. OnlablChanged shows the label only while its text is not
		/// empty.
		/// </summary>
		public static readonly BindableProperty _labelText = BindableProperty.Create (nameof(FinLabelText), typeof(string), typeof(FinAccountEntry), string.Empty, BindingMode.TwoWay ,null, OnLabelChanged, null, null, null);
			
		static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnlablChanged ((string)oldValue, (string)newValue);
		}

		void OnlablChanged (string oldValue, string newValue)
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

		public string FinPlaceholder 
		{
			get { return (string)GetValue(FinPlaceholderProperty); }
			set { SetValue(FinPlaceholderProperty, value); }
		}
		
		/// <summary>
		/// The callback copies each new value to the inner entry's Placeholder.
		/// </summary>
		public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create (nameof(FinPlaceholder), typeof(string), typeof(FinAccountEntry), "Enter Placeholder", BindingMode.TwoWay ,null, OnPointSizeChanged, null, null, null);
			
		static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnPointSizeChanged ((string)oldValue, (string)newValue);
		}

		void OnPointSizeChanged (string oldValue, string newValue)
		{
			this.finEntry.Placeholder = newValue;
		}

		public string FinEntryText 
		{
			get { return (string)GetValue(FinEntryTextProperty); }
			set { SetValue(FinEntryTextProperty, value);}
		}
		
		public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create (nameof(FinEntryText), typeof(string), typeof(FinAccountEntry), null , BindingMode.TwoWay ,null, OnEntryChanged, null, null, null);
			
		static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnTextChanged ((string)oldValue, (string)newValue);
		}

		void OnTextChanged (string oldValue, string newValue)
		{
			// Setting FinEntryText to the value it already holds raises no second change callback,
			// so this line does not recurse. The entry colour is also reset here on every text
			// change, which replaces any FinTextColor that was set earlier.
			this.finEntry.Text = newValue;
            this.FinEntryText = newValue;
            this.finEntry.TextColor = Color.FromHex(ObvaTro.FinUPIData.EntryTextColor);
        }
        
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        public static readonly BindableProperty _isMandatory = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(FinAccountEntry), false, BindingMode.TwoWay, null, OnMandatoryChanged, null, null, null);

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var loader = (FinAccountEntry)bindable;
            loader.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // IsValid follows the mandatory flag. Becoming mandatory marks the field valid until
            // the next keystroke is checked, and turning mandatory off sets IsValid to false.
            IsValid = newValue;
        }

        public Color FinTextColor
		{
			get { return (Color)GetValue(_textColor); }
			set { SetValue(_textColor, value); }
		}
		
		public static readonly BindableProperty _textColor = BindableProperty.Create (nameof(FinTextColor), typeof(Color), typeof(FinAccountEntry), new Color() , BindingMode.TwoWay ,null, OnTextColor, null, null, null);
			
		static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnTextColor ((Color)oldValue, (Color)newValue);
		}

		void OnTextColor (Color oldValue, Color newValue)
		{
			finEntry.TextColor = newValue;
		}

		public string FinErrorText 
		{
			get { return (string)GetValue(_errorText); }
			set { SetValue(_errorText, value); }
		}
		
		public static readonly BindableProperty _errorText = BindableProperty.Create (nameof(FinErrorText), typeof(string), typeof(FinAccountEntry), string.Empty, BindingMode.TwoWay ,null, OnErrorChanged, null, null, null);
			
		static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnerrorChanged ((string)oldValue, (string)newValue);
		}

		void OnerrorChanged (string oldValue, string newValue)
		{
			// Any change to the error text moves focus into the entry. This includes clearing it
			// to "" when FinIsValid becomes false.
			ErrorMessg.Text = newValue;
            finEntry.Focus();
		}

		public bool FinIsValid 
		{
			get { return (bool)GetValue (_validText); }
			set { SetValue (_validText, value); }
		}
		
		public static readonly BindableProperty _validText = BindableProperty.Create (nameof(FinIsValid), typeof(bool), typeof(FinAccountEntry), false, BindingMode.TwoWay ,null, OnIsValidChanged, null, null, null);
			
		static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnerrorChanged ((bool)oldValue, (bool)newValue);
		}

		/// <summary>
		/// True shows the error line with "Please Enter Something". False hides the line and clears
		/// the message. Both paths go through FinErrorText, so both also focus the entry.
		/// </summary>
		public void OnerrorChanged (bool oldValue, bool newValue)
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

		public bool FinIsEnabled 
		{
      	    get { return (bool)GetValue (_enabledProperty); }
			set { SetValue (_enabledProperty, value); }
		}
		
		public static readonly BindableProperty _enabledProperty = BindableProperty.Create (nameof(FinIsEnabled), typeof(bool), typeof(FinAccountEntry), true, BindingMode.TwoWay ,null, OnIsEnabledChanged, null, null, null);
			
		static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnenabledChanged ((bool)oldValue, (bool)newValue);
		}

		void OnenabledChanged (bool oldValue, bool newValue)
		{
		    // Only the inner entry is enabled or disabled. The label and the error line stay as
		    // they are.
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
      	    get { return (bool)GetValue (_focusText); }
			set { SetValue (_focusText, value); }
		}
		
		public static readonly BindableProperty _focusText = BindableProperty.Create (nameof(FinFocus), typeof(bool), typeof(FinAccountEntry), false, BindingMode.TwoWay ,null, OnIsFocusChanged, null, null, null);
			
		static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnfocusChanged ((bool)oldValue, (bool)newValue);
		}

		void OnfocusChanged (bool oldValue, bool newValue)
		{
			// True focuses the entry and false unfocuses it. The callback runs only when the value
			// changes, so setting the same value again does nothing.
			if(newValue)
			{
                finEntry.Focus();
			}
			else
			{
                finEntry.Unfocus();
			}
		}

		public bool FinIsChecked 
		{
			get { return (bool)GetValue (_checkedProperty); }
			set { SetValue (_checkedProperty, value); }
		}
		
		public static readonly BindableProperty _checkedProperty = BindableProperty.Create (nameof(FinIsChecked), typeof(bool), typeof(FinAccountEntry), true, BindingMode.TwoWay ,null, OnIsCheckedChanged, null, null, null);
			
		static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OncheckedChanged ((bool)oldValue, (bool)newValue);
		}

		void OncheckedChanged (bool oldValue, bool newValue)
		{
			// Only false has an effect, which is to hide the error line. True changes nothing, and
			// neither value touches IsValid.
			if (!newValue)
			{
        		ErrorLine.IsVisible = false;
			}
		}

		public bool FinIsVisible 
		{
			get { return (bool)GetValue (_visibleProperty); }
			set { SetValue (_visibleProperty, value); }
		}
		
		public static readonly BindableProperty _visibleProperty = BindableProperty.Create (nameof(FinIsVisible), typeof(bool), typeof(FinAccountEntry), true, BindingMode.TwoWay ,null, OnIsVisibleChanged, null, null, null);
			
		static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var loader = (FinAccountEntry)bindable;

			loader.OnvisibleChanged ((bool)oldValue, (bool)newValue);
		}

		void OnvisibleChanged (bool oldValue, bool newValue)
		{
            // Visibility is applied to MainStack, the inner container, and not to this view's own
            // IsVisible.
            if (newValue)
            {
               this.MainStack.IsVisible=true;
            }
            else
            {
                this.MainStack.IsVisible = false;
            }
		}
	}
}
