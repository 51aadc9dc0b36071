/*
 * Wraps a XAML-defined Entry (finEntry) with a caption label, an error message and an error line,
 * and exposes each visual setting as a two-way bindable property whose change callback pushes the
 * value onto the inner controls. Keystrokes travel the other way: the Entry's TextChanged handler
 * writes FinEntryText, so a binding on that property sees what the user types, while setting
 * FinEntryText from outside writes the Entry's text. Validation state flows through FinIsValid,
 * which sets FinErrorText, which updates the message and focuses the Entry. Each keystroke also
 * stamps the current time into the shared static ObvaTro.FinUPIData.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFinTextEntry : ContentView
    {
        /// <summary>
        /// A plain CLR flag, not bindable, so bindings are not notified when it changes; it is only
        /// written from the IsMandatory change callback.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Assigning a handler subscribes it to the inner Entry's Completed event, and each
        /// assignment adds one more subscription; reading always yields null.
        /// </summary>
        public EventHandler CompletedChanged
        {
            get { return null; }
            set { finEntry.Completed += value; }
        }

        public NewFinTextEntry()
        {
            InitializeComponent();
            // The keyboard and handler are set after InitializeComponent, because finEntry exists
            // only once the XAML has been loaded.
            finEntry.Keyboard = Keyboard.Plain;
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        /// <summary>
        /// Runs on every edit of the inner Entry, including edits caused by setting FinEntryText
        /// from outside, and keeps the caption, error line and bound text in step with what is
        /// shown.
        /// </summary>
        private async void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Records the time of the latest keystroke in shared static state, so any reader of
            // setOlderDate sees when any instance was last edited.
            ObvaTro.FinUPIData.setOlderDate = DateTime.Now;
            // The caption is made transparent rather than hidden, so it keeps its space; typing
            // 'a' turns it to the primary color, and deleting it turns it transparent again.
            if (String.IsNullOrEmpty(e.NewTextValue))
            {

                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor);
            }

            // Copying the text into the bindable property pushes it out through a two-way binding;
            // its change callback writes the same text back to finEntry.
            FinEntryText = e.NewTextValue;
            // Non-empty input clears any error display, but emptying the box does not bring it
            // back; only FinIsValid does that.
            if (!String.IsNullOrEmpty(FinEntryText))
            {
                ErrorLine.IsVisible = false;
                ValidationLine.BackgroundColor = Color.Transparent;
            }
        }

        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }
        /// <summary>
        /// OnLabelChanged runs only when the value actually changes, so the caption keeps its XAML
        /// state until a non-empty text is set.
        /// </summary>
        public static readonly BindableProperty _labelText =
          BindableProperty.Create(nameof(FinLabelText), typeof(String), typeof(NewFinTextEntry), "", BindingMode.TwoWay, null, OnLabelChanged);

        private static void OnLabelChanged(BindableObject bindable, Object oldValue, Object newValue)
        => ((NewFinTextEntry)bindable).OnlablChanged((String)oldValue, (String)newValue);


        /// <summary>
        /// Hides the caption for null or empty text, so an unset label takes no room.
        /// </summary>
        void OnlablChanged(String oldValue, String newValue)
        {
           this.myLabel.Text = newValue;
            if (String.IsNullOrEmpty(newValue))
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
        /// The default placeholder reaches finEntry only after the property is changed, since the
        /// callback does not run for the default value.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(
        propertyName: "FinPlaceholder",
        returnType: typeof(string),
        declaringType: typeof(NewFinTextEntry),
        defaultValue: "Enter Placeholder",
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnPointSizeChanged);

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        => ((NewFinTextEntry)bindable).OnPointSizeChanged((string)oldValue, (string)newValue);

        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            this.finEntry.Placeholder = newValue;
        }


        // ENTRY TEXT
        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }


        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(
        propertyName: "FinEntryText",
        returnType: typeof(string),
        declaringType: typeof(NewFinTextEntry),
        defaultValue: default(string),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnEntryChanged);

        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        => ((NewFinTextEntry)bindable).OnTextChanged((string)oldValue, (string)newValue);
        /// <summary>
        /// Writing finEntry.Text raises TextChanged only if the text differs, so typed text does
        /// not loop; setting FinEntryText to its current value likewise does not call this method
        /// again.
        /// </summary>
        private void OnTextChanged(string oldValue, string newValue)
        {
            this.finEntry.Text = newValue;
            this.FinEntryText = newValue;
        }


        // MANDATORY

        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }
        public static readonly BindableProperty _isMandatory =
          BindableProperty.Create(nameof(IsMandatory), typeof(Boolean), typeof(NewFinTextEntry), false, BindingMode.TwoWay, null, OnMandatoryChanged);

        private static void OnMandatoryChanged(BindableObject bindable, Object oldValue, Object newValue)
       => ((NewFinTextEntry)bindable).OnMandatoryChanged((Boolean)oldValue, (Boolean)newValue);
        /// <summary>
        /// Copies the mandatory flag into IsValid; nothing here checks the text itself.
        /// </summary>
        private void OnMandatoryChanged(Boolean oldValue, Boolean newValue)
        {
            IsValid = newValue;
        }

        // Text Color
        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }
        public static readonly BindableProperty _textColor =
          BindableProperty.Create(nameof(FinTextColor), typeof(Color), typeof(NewFinTextEntry), new Color(), BindingMode.TwoWay, null, OnTextColor);
        private static void OnTextColor(BindableObject bindable, Object oldValue, Object newValue)
        => ((NewFinTextEntry)bindable).OnTextColor((Color)oldValue, (Color)newValue);
        private void OnTextColor(Color oldValue, Color newValue)
        {
            this.finEntry.TextColor = newValue;
        }


        // Error Text

        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }
        public static readonly BindableProperty _errorText =
          BindableProperty.Create(nameof(FinErrorText), typeof(String), typeof(NewFinTextEntry), "", BindingMode.TwoWay, null, OnErrorChanged);

        private static void OnErrorChanged(BindableObject bindable, Object oldValue, Object newValue)
        => ((NewFinTextEntry)bindable).OnerrorChanged((String)oldValue, (String)newValue);


        /// <summary>
        /// Every change of the message, including clearing it, also moves focus to the inner Entry.
        /// </summary>
        void OnerrorChanged(String oldValue, String newValue)
        {
            ErrorMessg.Text = newValue;
            finEntry.Focus();
        }


        // IsValid

        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }
        public static readonly BindableProperty _validText =
          BindableProperty.Create(nameof(FinIsValid), typeof(Boolean), typeof(NewFinTextEntry), false, BindingMode.TwoWay, null, OnIsValidChanged);

        /// <summary>
        /// The Boolean arguments select the Boolean overload of OnerrorChanged, not the string one.
        /// </summary>
        private static void OnIsValidChanged(BindableObject bindable, Object oldValue, Object newValue)
        => ((NewFinTextEntry)bindable).OnerrorChanged((Boolean)oldValue, (Boolean)newValue);


        /// <summary>
        /// True shows the error line and a fixed message; false hides it and clears the message.
        /// Either way, setting FinErrorText runs the string overload, which focuses the Entry,
        /// unless the message already had that value.
        /// </summary>
        void OnerrorChanged(Boolean oldValue, Boolean newValue)
        {
            if (newValue)
            {
                this.ErrorLine.IsVisible = true;
                FinErrorText = "Please Enter Something";
            }
            else
            {
                this.ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }

        // ENABLED
        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }
        public static readonly BindableProperty _enabledProperty =
          BindableProperty.Create(nameof(FinIsEnabled), typeof(bool), typeof(NewFinTextEntry), true, BindingMode.TwoWay, null, OnIsEnabledChanged);

        private static void OnIsEnabledChanged(BindableObject bindable, Object oldValue, Object newValue)
        => ((NewFinTextEntry)bindable).OnenabledChanged((Boolean)oldValue, (Boolean)newValue);

        /// <summary>
        /// Enables or disables only the inner Entry; the caption and lines stay as they are.
        /// </summary>
        void OnenabledChanged(Boolean oldValue, Boolean newValue)
        {
            if (newValue)
            {
                this.finEntry.IsEnabled = true;
            }
            else
            {
              
               this.finEntry.IsEnabled = false;
            }
        }

        // FOCUS
        public bool FinFocus
        {
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }
        public static readonly BindableProperty _focusText =
          BindableProperty.Create(nameof(FinFocus), typeof(bool), typeof(NewFinTextEntry), false, BindingMode.TwoWay, null, OnIsFocusChanged);

        private static void OnIsFocusChanged(BindableObject bindable, Object oldValue, Object newValue)
        => ((NewFinTextEntry)bindable).OnfocusChanged((Boolean)oldValue, (Boolean)newValue);

        /// <summary>
        /// The property does not track focus the user takes away, so after the user leaves the box,
        /// setting true again has no effect until it is first set false.
        /// </summary>
        void OnfocusChanged(Boolean oldValue, Boolean newValue)
        {
            if (newValue)
            {
                this.finEntry.Focus();
            }
            else
            {
                
                this.finEntry.Unfocus();
            }
        }


        // Visiblity
        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }
        public static readonly BindableProperty _visibleProperty =
          BindableProperty.Create(nameof(FinIsVisible), typeof(bool), typeof(NewFinTextEntry), true, BindingMode.TwoWay, null, OnIsVisibleChanged);

        private static void OnIsVisibleChanged(BindableObject bindable, Object oldValue, Object newValue)
        => ((NewFinTextEntry)bindable).OnvisibleChanged((Boolean)oldValue, (Boolean)newValue);

        /// <summary>
        /// Hides MainStack, caption and lines included, rather than the ContentView itself, so the
        /// outer view keeps its own IsVisible.
        /// </summary>
        void OnvisibleChanged(Boolean oldValue, Boolean newValue)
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
