/*
 * Wraps an Entry in a reusable view that adds a caption label, an error message line, a validation
 * underline and a container stack, each driven by bindable properties. Every bindable property
 * uses two-way binding and routes changes through a static callback that casts the bindable to
 * FinTextEntry and forwards to an instance handler, which pushes the value onto the named XAML
 * elements. Typing flows the other way: the Entry's TextChanged handler writes the new text into
 * FinEntryText, so a bound view model sees each keystroke, and it also recolours the caption and
 * updates the error visuals. InitializeComponent in the constructor creates those named elements
 * before any handler can touch them.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Windows.Input;
using PrineRo.ObvaTro;

namespace PrineRo.Components
{
    public partial class FinTextEntry : ContentView
    {
        #region MEMBER VARIABLES
        /// <summary>
        /// Caption text shown in myLabel; an empty or null value hides the label. As with every
        /// property here, the change callback is not raised for the default value, so the label
        /// keeps its XAML state until a value is set.
        /// </summary>
        public static readonly BindableProperty _labelText =
         BindableProperty.Create(
         "FinLabelText",
         typeof(string),
         typeof(FinTextEntry),
         "", defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: OnLabelChanged
         );

        /// <summary>
        /// Placeholder for the inner Entry. Its default text is never copied to the Entry, because
        /// the callback only runs when a different value is set.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty =
         BindableProperty.Create(
         "FinPlaceholder",
         typeof(string),
         typeof(FinTextEntry),
         "Enter Placeholder", defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: OnPointSizeChanged
         );

        /// <summary>
        /// Mirror of the Entry's text, written both by bindings and by FinEntry_TextChanged, so a
        /// binding to it both receives typed text and can set the shown text.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty =
        BindableProperty.Create(
        "FinEntryText",
        typeof(string),
        typeof(FinTextEntry),
        null, defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnEntryChanged
        );

        /// <summary>
        /// Its only effect is to copy the value into the plain IsValid property; no visual element
        /// reacts to it.
        /// </summary>
        public static readonly BindableProperty _isMandatory =
        BindableProperty.Create(
        "IsMandatory",
        typeof(bool),
        typeof(FinTextEntry),
        false, defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnMandatoryChanged
        );

        public static readonly BindableProperty _textColor =
        BindableProperty.Create(
        "FinTextColor",
        typeof(Color),
        typeof(FinTextEntry),
        default(Color), defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnTextColor
        );

        public static readonly BindableProperty _errorText =
       BindableProperty.Create(
       "FinErrorText",
       typeof(string),
       typeof(FinTextEntry),
       "", defaultBindingMode: BindingMode.TwoWay,
       propertyChanged: OnErrorChanged
       );

        /// <summary>
        /// When true the error line is shown with a fixed message; when false the line is hidden
        /// and the message cleared.
        /// </summary>
        public static readonly BindableProperty _validText =
        BindableProperty.Create(
        "FinIsValid",
        typeof(bool),
        typeof(FinTextEntry),
        false, defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnIsValidChanged
        );

        public static readonly BindableProperty _enabledProperty =
        BindableProperty.Create(
        "FinIsEnabled",
        typeof(bool),
        typeof(FinTextEntry),
        true, defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnIsEnabledChanged
        );

        /// <summary>
        /// True calls Focus on the Entry and false calls Unfocus; since callbacks fire only on
        /// change, setting true twice in a row focuses once.
        /// </summary>
        public static readonly BindableProperty _focusText =
        BindableProperty.Create(
        "FinFocus",
        typeof(bool),
        typeof(FinTextEntry),
        false, defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnIsFocusChanged
        );

        /// <summary>
        /// Controls MainStack visibility rather than this view's own IsVisible, so the ContentView
        /// itself stays visible while its content disappears.
        /// </summary>
        public static readonly BindableProperty _visibleProperty =
        BindableProperty.Create(
        "FinIsVisible",
        typeof(bool),
        typeof(FinTextEntry),
        true,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: OnIsVisibleChanged
        );

        #endregion

        #region LIFECYCLE 
        /// <summary>
        /// Constructor. We initialise the XAML Components.
        /// </summary>
        public FinTextEntry()
        {
            // Must run first: every handler below dereferences the XAML-named elements that this
            // call creates.
            InitializeComponent();
            // Initial text colour comes from the shared FinUPIData hex value; OnTextChanged
            // reapplies it each time FinEntryText changes.
            finEntry.TextColor = Color.FromHex(PrineRo.ObvaTro.FinUPIData.EntryTextColor);
            finEntry.Keyboard = Keyboard.Text;
            // Subscribed once per instance; this is the path that feeds typed text back into
            // FinEntryText.
            finEntry.TextChanged += FinEntry_TextChanged;

        }
        #endregion

        #region API

        /// <summary>
        /// Plain property, not bindable, so bindings get no change notification; it is only
        /// assigned from OnMandatoryChanged.
        /// </summary>
        public bool IsValid { set; get; }

        /// <summary>
        /// Each assignment adds the handler to the Entry's Completed event, so assigning twice
        /// subscribes twice, and reading always yields null.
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

        /// <summary>
        /// Runs on every change of the Entry text, whether typed or set through FinEntryText.
        /// </summary>
        async private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stamps the current time into the shared FinUPIData on every text change.
            FinUPIData.setOlderDate = DateTime.Now;
            // The caption is hidden by making it transparent while the Entry is empty and coloured
            // with the primary colour once text exists, e.g. typing "a" reveals it and deleting it
            // hides it again.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
            }

            // Pushes the text into the bindable property; OnEntryChanged then sets finEntry.Text
            // to the same string, which raises no further TextChanged, so the round trip ends
            // here.
            FinEntryText = e.NewTextValue;
           
            // Only non-empty text reaches the error handling, so clearing the field leaves the
            // error line as it was. Inside, whitespace-only text such as three spaces shows the
            // empty-field message and a red underline, while any other text hides both.
            if (!string.IsNullOrEmpty(FinEntryText))
            {                
                if (string.IsNullOrEmpty(FinEntryText) || string.IsNullOrWhiteSpace(FinEntryText))
                {
                    ErrorLine.IsVisible = true;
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

        #endregion

        public string FinLabelText
        {
            set
            {
                SetValue(_labelText, value);
            }
            get
            {
                return (string)GetValue(_labelText);
            }
        }

        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var headline = bindable as FinTextEntry;
            headline.OnlablChanged((string)oldValue, (string)newValue);
        }

        void OnlablChanged(string oldValue, string newValue)
        {
            // Text and visibility follow the value together, so clearing the caption also removes
            // the label from the layout.
            this.myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
                this.myLabel.IsVisible = false;
            else
                this.myLabel.IsVisible = true;
        }

        public string FinPlaceholder
        {
            set
            {
                SetValue(FinPlaceholderProperty, value);
            }
            get
            {
                return (string)GetValue(FinPlaceholderProperty);
            }
        }

        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var headline = bindable as FinTextEntry;
            headline.OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        void OnPointSizeChanged(string oldValue, string newValue)
        {
            this.finEntry.Placeholder = newValue;
        }

        public string FinEntryText
        {
            set
            {
                SetValue(FinEntryTextProperty, value);
            }
            get
            {
                return (string)GetValue(FinEntryTextProperty);
            }
        }

        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var headline = bindable as FinTextEntry;
            headline.OnTextChanged((string)oldValue, (string)newValue);
        }

        void OnTextChanged(string oldValue, string newValue)
        {
            // Copies the bound value into the Entry; when it came from a binding, the Entry raises
            // TextChanged and FinEntry_TextChanged writes the same value back, which triggers
            // nothing more.
            this.finEntry.Text = newValue;
            // Assigns the value the property already holds, so no further change callback follows.
            FinEntryText = newValue;
            // Resets the colour to the shared FinUPIData value on each text change, replacing any
            // colour applied through FinTextColor.
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }

        public bool IsMandatory
        {
            set
            {
                SetValue(_isMandatory, value);
            }
            get
            {
                return (bool)GetValue(_isMandatory);
            }
        }

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var myLabel = bindable as FinTextEntry;
            myLabel.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }

        public Color FinTextColor
        {
            set
            {
                SetValue(_textColor, value);
            }
            get
            {
                return (Color)GetValue(_textColor);
            }
        }

        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var myLabel = bindable as FinTextEntry;
            myLabel.OnTextColor((Color)oldValue, (Color)newValue);
        }

        /// <summary>
        /// Lasts only until the next FinEntryText change, which reapplies the shared colour.
        /// </summary>
        void OnTextColor(Color oldValue, Color newValue)
        {
            this.finEntry.TextColor = newValue;
        }

        public string FinErrorText
        {
            set
            {
                SetValue(_errorText, value);
            }
            get
            {
                return (string)GetValue(_errorText);
            }
        }

        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var errorLine = bindable as FinTextEntry;
            errorLine.OnerrorChanged((string)oldValue, (string)newValue);
        }

        void OnerrorChanged(string oldValue, string newValue)
        {
            this.ErrorMessg.Text = newValue;
            // Every change of the error text, including clearing it through FinIsValid set to
            // false, moves focus into the Entry.
            this.finEntry.Focus();
        }

        public bool FinIsValid
        {
            set
            {
                SetValue(_validText, value);
            }
            get
            {
                return (bool)GetValue(_validText);
            }
        }

        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var errorLine = bindable as FinTextEntry;
            errorLine.OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Overload chosen by the bool arguments from OnIsValidChanged; the string overload above
        /// handles FinErrorText.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.ErrorLine.IsVisible = true;
                // Setting FinErrorText here fires OnErrorChanged, which shows the message in
                // ErrorMessg and focuses the Entry.
                FinErrorText = "Please Enter Something";
            }
            else
            {
                this.ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }

        public bool FinIsEnabled
        {
            set
            {
                SetValue(_enabledProperty, value);
            }
            get
            {
                return (bool)GetValue(_enabledProperty);
            }
        }

        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var enabled = bindable as FinTextEntry;
            enabled.OnenabledChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Passes the value straight to the Entry; the caption, error line and underline keep their
        /// state while disabled.
        /// </summary>
        void OnenabledChanged(bool oldValue, bool newValue)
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
        public bool FinFocus
        {
            set
            {
                SetValue(_focusText, value);
            }
            get
            {
                return (bool)GetValue(_focusText);
            }
        }

        static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var enabled = bindable as FinTextEntry;
            enabled.OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        void OnfocusChanged(bool oldValue, bool newValue)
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

        public bool FinIsVisible
        {
            set
            {
                SetValue(_visibleProperty, value);
            }
            get
            {
                return (bool)GetValue(_visibleProperty);
            }
        }

        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var visible = bindable as FinTextEntry;
            visible.OnvisibleChanged((bool)oldValue, (bool)newValue);
        }

        void OnvisibleChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.MainStack.IsVisible = true;
            }
            else
            {
                this.MainStack.IsVisible = false;
            }
        }
    }
}
