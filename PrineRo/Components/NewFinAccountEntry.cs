/*
 * Provides a reusable account-number input made of an entry, a label, an error line and a
 * beneficiary list that starts hidden, configured from XAML through bindable properties. Each
 * bindable property has a static change callback that casts the bindable to this control and
 * forwards to an instance handler, which updates the matching child element. Typing flows from
 * finEntry's TextChanged into FinEntryText, whose callback writes the value back into the entry,
 * so the two stay in step. When IsMandatory is true, the text is checked for 10 to 20 digits,
 * which sets IsValid and shows or hides the error line. Tapping a beneficiary writes its account
 * number into the entry, which runs that same path.
 */
using PrineRo.ObvaTro;
using PrineRo.Model;
using PrineRo.Model.PublicService.Response;
using PrineRo.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFinAccountEntry : ContentView
    {
       

        /// <summary>
        /// Defaults to an empty string, so the label stays hidden until a non-empty value is
        /// assigned through OnlablChanged.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create(propertyName: "FinLabelText",
            returnType: typeof(string),
            declaringType: typeof(FinAccountEntry),
            defaultValue: "",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnLabelChanged);
        /// <summary>
        /// Its change callback copies the value into finEntry.Placeholder. The callback runs only
        /// when the value changes, so the default text is not pushed to the entry unless it is set.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty = BindableProperty.Create(propertyName: "FinPlaceholder",
            returnType: typeof(string),
            declaringType: typeof(FinAccountEntry),
            defaultValue: "Enter Placeholder",
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnPointSizeChanged);

        /// <summary>
        /// Holds the entry's text. Assigning it from a binding updates finEntry.Text through
        /// OnTextChanged, and typing updates it from FinEntry_TextChanged.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty = BindableProperty.Create(propertyName: "FinEntryText",
            returnType: typeof(string),
            declaringType: typeof(FinAccountEntry),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnEntryChanged);

        /// <summary>
        /// Turns on the digit-count check in FinEntry_TextChanged. Changing it also overwrites
        /// IsValid with the new value.
        /// </summary>
        public static readonly BindableProperty _isMandatory = BindableProperty.Create(propertyName: "IsMandatory",
            returnType: typeof(bool),
            declaringType: typeof(FinAccountEntry),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnMandatoryChanged);


        public static readonly BindableProperty _textColor = BindableProperty.Create(propertyName: "FinTextColor",
            returnType: typeof(Color),
            declaringType: typeof(FinAccountEntry),
            defaultValue: new Color(),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnTextColor);

        /// <summary>
        /// Setting a different value updates ErrorMessg and moves focus to the entry.
        /// </summary>
        public static readonly BindableProperty _errorText = BindableProperty.Create(propertyName: "FinErrorText",
          returnType: typeof(string),
          declaringType: typeof(FinAccountEntry),
          defaultValue: "",
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: OnErrorChanged);

        

        /// <summary>
        /// When true, the error line is shown with a fixed message; when false, the error line and
        /// message are cleared.
        /// </summary>
        public static readonly BindableProperty _validText = BindableProperty.Create(propertyName: "FinIsValid",
           returnType: typeof(bool),
           declaringType: typeof(FinAccountEntry),
           defaultValue: false,
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: OnIsValidChanged);

        public static readonly BindableProperty _enabledProperty = BindableProperty.Create(propertyName: "FinIsEnabled",
          returnType: typeof(bool),
          declaringType: typeof(FinAccountEntry),
          defaultValue: true,
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: OnIsEnabledChanged);

        public static readonly BindableProperty _focusText= BindableProperty.Create(propertyName: "FinFocus", 
            returnType: typeof(bool),
         declaringType: typeof(FinAccountEntry),
         defaultValue: false,
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: OnIsFocusChanged);

        /// <summary>
        /// Only a change to false has an effect, and it hides the error line.
        /// </summary>
        public static readonly BindableProperty _checkedProperty = BindableProperty.Create(propertyName: "FinIsChecked",
         returnType: typeof(bool),
         declaringType: typeof(FinAccountEntry),
         defaultValue: true,
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: OnIsCheckedChanged);

        /// <summary>
        /// Shows or hides MainStack, which is separate from the control's own IsVisible.
        /// </summary>
        public static readonly BindableProperty _visibleProperty = BindableProperty.Create(propertyName: "FinIsVisible",
         returnType: typeof(bool),
         declaringType: typeof(FinAccountEntry),
         defaultValue: true,
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: OnIsVisibleChanged);


        BenfViewModel BenfVM;
        /// <summary>
        /// This is a plain property, not bindable, so bindings are not notified when validation or
        /// OnMandatoryChanged changes it.
        /// </summary>
        public bool IsValid { get; set; }

        
            /// <summary>
            /// The getter always returns null. Each assignment adds another handler to
            /// finEntry.Completed, and nothing here removes handlers.
            /// </summary>
            public EventHandler CompletedChanged { get { return null; }
            set
                {
                    finEntry.Completed += value;
            }
        }
        public NewFinAccountEntry()
        {
            
            // InitializeComponent must run first because it creates finEntry, benf_list and the
            // other named elements used below.
            InitializeComponent();
            BenfVM = new BenfViewModel();
            BindingContext = BenfVM;
            benf_list.IsVisible = false;
            // searchlist is only initialised here; nothing in this class reads or fills it.
            searchlist = new ObservableCollection<UpiFavoriteBeneficiaryDetails>();
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
            finEntry.Keyboard = Keyboard.Numeric;
            // The handler is attached after the text colour and keyboard are set, so setting them
            // does not trigger validation.
            finEntry.TextChanged += FinEntry_TextChanged;
        }

        private void FinEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stores the current time on every keystroke, including when the text is cleared.
            FinUPIData.setOlderDate = DateTime.Now;
            // The label is made transparent rather than hidden while the entry is empty, so the
            // layout does not shift when the first character is typed.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                myLabel.TextColor = Color.Transparent;
            }
            else
            {
                myLabel.TextColor = Color.FromHex(FinUPIData.PrimaryColor);
            }
            // Assigning FinEntryText runs OnTextChanged, which writes the same value back to
            // finEntry.Text. The text is already equal, so no second TextChanged event is raised.
            FinEntryText = e.NewTextValue;

            if (!string.IsNullOrEmpty(FinEntryText))
            {
                // Entries longer than 20 characters are cut to 20. For example, 22 typed digits
                // become their first 20. Writing the shorter value back into the entry raises
                // TextChanged again, and that call validates the 20-digit text.
                if (e.NewTextValue.Length > 20)
                {
                    FinEntryText = e.NewTextValue.Substring(0, 20);
                }
                if (IsMandatory)
                {
                    // Accepts only 10 to 20 ASCII digits. For example, "12345" fails (5 digits)
                    // and shows the error, while "1234567890" passes.
                    if (Regex.IsMatch(FinEntryText, @"^[0-9]{10,20}$") || FinEntryText.Length == 0)
                    { ErrorLine.IsVisible = false;IsValid = true; }
                    else
                    {
                        // Assigning this message calls OnerrorChanged(string), which copies it
                        // into ErrorMessg and focuses the entry. The callback does not run again
                        // if the message is already this text.
                        FinErrorText = "Please Enter Valid Account Number";
                        ErrorLine.IsVisible = true;
                        IsValid = false;
                    }
                }
            }
            else
            {
                // Clearing the entry hides any error but leaves IsValid unchanged.
                ErrorLine.IsVisible = false;
            }
        }
        /// <summary>
        /// Sets finEntry.Text instead of FinEntryText, so the tapped number goes through
        /// FinEntry_TextChanged: it is truncated, validated and copied to FinEntryText. The list's
        /// source is then cleared and the list is hidden.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            UpiFavoriteBeneficiaryDetails itm = e.Item as UpiFavoriteBeneficiaryDetails;
            finEntry.Text = itm.AccountNumber;
            benf_list.ItemsSource = null;
            benf_list.IsVisible = false;
        }
        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }

        /// <summary>
        /// Every static callback in this class follows the same pattern: cast the bindable to
        /// NewFinAccountEntry and the values to the property's type, then call the instance
        /// handler.
        /// </summary>
        private static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnlablChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Keeps the label hidden whenever its text is null or empty.
        /// </summary>
        private void OnlablChanged(string oldValue, string newValue)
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

        private static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnPointSizeChanged((string)oldValue, (string)newValue);
        }
        private void OnPointSizeChanged(string oldValue, string newValue)
        {
            finEntry.Placeholder = newValue;
        }
        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set
            {
                SetValue(FinEntryTextProperty, value);
            }
        }
        private static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;

            control.OnTextChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Writes the new value into the entry and resets the text colour. This replaces any colour
        /// set through FinTextColor whenever the text changes.
        /// </summary>
        private void OnTextChanged(string oldValue, string newValue)
        {
            finEntry.Text = newValue;
            // Assigns the value the property already holds, so no further change callback is
            // raised.
            FinEntryText = newValue;
            finEntry.TextColor = Color.FromHex(FinUPIData.EntryTextColor);
        }
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        private static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }
        private void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            // Making the field mandatory marks it valid until the next keystroke runs the digit
            // check. Clearing the flag marks it invalid, and the check does not run afterwards.
            IsValid = newValue;
        }

        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set { SetValue(_textColor, value); }
        }

        private static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;

            control.OnTextColor((Color)oldValue, (Color)newValue);
        }

        private void OnTextColor(Color oldValue, Color newValue)
        {
            // The colour applies until the next text change, which resets it in OnTextChanged.
            finEntry.TextColor = newValue;
        }

        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }
        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnerrorChanged((string)oldValue, (string)newValue);
        }
        private void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            // Every change of the error text, including clearing it, moves focus to the entry.
            finEntry.Focus();
        }

        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }
        private static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// This overload handles FinIsValid and is public. The string overload with the same name
        /// handles FinErrorText. Setting FinErrorText here runs that overload, so focus also moves
        /// to the entry.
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

        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }
        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnenabledChanged((bool)oldValue, (bool)newValue);
        }

        private void OnenabledChanged(bool oldValue, bool newValue)
        {

            // Passes the flag straight through to finEntry.IsEnabled. The label and error line are
            // unaffected.
            if (newValue == true)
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
            get { return (bool)GetValue(_focusText); }
            set { SetValue(_focusText, value); }
        }
        private static void OnIsFocusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnfocusChanged((bool)oldValue, (bool)newValue);
        }

        private void OnfocusChanged(bool oldValue, bool newValue)
        {

            // Setting true focuses the entry and setting false unfocuses it. Because the property
            // is two-way, its value is not updated when the user moves focus on their own.
            if (newValue == true)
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
            get { return (bool)GetValue(_checkedProperty); }
            set { SetValue(_checkedProperty, value); }
        }
        private static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OncheckedChanged((bool)oldValue, (bool)newValue);
        }

        private void OncheckedChanged(bool oldValue, bool newValue)
        {

            // A change to true leaves the error line as it is.
            if (newValue == false)
            {
                ErrorLine.IsVisible = false;
            }

        }
        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set { SetValue(_visibleProperty, value); }
        }
        private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NewFinAccountEntry)bindable;
            control.OnvisibleChanged((bool)oldValue, (bool)newValue);
        }

        private void OnvisibleChanged(bool oldValue, bool newValue)
        {

            if (newValue == true)
            {
                MainStack.IsVisible = true;
            }
            else
            {
                MainStack.IsVisible = false;
            }
        }
        /// <summary>
        /// Created in the constructor but not otherwise used in this class.
        /// </summary>
        private ObservableCollection<UpiFavoriteBeneficiaryDetails> searchlist { get; set; }



    }
}
