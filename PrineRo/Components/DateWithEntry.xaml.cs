/*
 * Wraps a text entry and a picked date into one bindable date field. Choosing a date in the picker
 * writes it as yyyy-MM-dd into the entry and into FinEntryText, and records the pick time in
 * FinUPIData.setOlderDate. Each bindable property pushes its value into the child views from its
 * change callback: label text and visibility, placeholder, enabled state, entry text and error
 * text. FinIsValid drives an error chain: it sets FinErrorText, whose callback fills the error
 * message and focuses the entry. Tapping the icon focuses the picker so a date can be chosen.
 */
using System;
using PrineRo.ObvaTro;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class DateWithEntry : ContentView
    {
        /// <summary>
        /// Two-way binding lets a bound view model see changes. The callback only toggles
        /// PickDate.IsEnabled, so the picker and the icon tap keep working when this is false.
        /// </summary>
        public static readonly BindableProperty _enabledProperty =
                     BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(DateWithEntry), true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
        public DateTime FinDateItem;
        public string DateItem;
        /// <summary>
        /// Both this and LabelProperty write myLabel.Text, so whichever is set last wins. Only this
        /// one also hides the label when the text is empty.
        /// </summary>
        public static readonly BindableProperty _labelText =
                   BindableProperty.Create(
                       propertyName: "FinLabelText",
                       returnType: typeof(string),
                       declaringType: typeof(DateWithEntry),
                       defaultValue: "",
                       defaultBindingMode: BindingMode.TwoWay,
                       propertyChanged: OnLabelChanged

                   );



        public static readonly BindableProperty LabelProperty =
                 BindableProperty.Create(
                     propertyName: "LabelText",
                     returnType: typeof(string),
                     declaringType: typeof(FinDatePicker),
                     defaultValue: "",
                     defaultBindingMode: BindingMode.TwoWay,
                    propertyChanged: LabelTextProperty
                );


        /// <summary>
        /// The default "Enter Placeholder" reaches PickDate only once the property is set to a
        /// different value, because the change callback is not raised for the default value.
        /// </summary>
        public static readonly BindableProperty FinPlaceholderProperty =
                    BindableProperty.Create(
                        propertyName: "FinPlaceholder",
                        returnType: typeof(string),
                        declaringType: typeof(FinTextEntry),
                        defaultValue: "Enter Placeholder",
                        defaultBindingMode: BindingMode.TwoWay,
                        propertyChanged: OnPointSizeChanged
                    );


        /// <summary>
        /// Holds the chosen date as yyyy-MM-dd text; the date handler writes it, and a binding can
        /// also set it directly.
        /// </summary>
        public static readonly BindableProperty FinEntryTextProperty =
                  BindableProperty.Create(
                      propertyName: "FinEntryText",
                      returnType: typeof(string),
                      declaringType: typeof(FinTextEntry),
                      defaultValue: null,
                      defaultBindingMode: BindingMode.TwoWay,
                      propertyChanged: OnEntryChanged
                  );

        public static readonly BindableProperty _errorText =
                  BindableProperty.Create(
                      propertyName: "FinErrorText",
                      returnType: typeof(string),
                      declaringType: typeof(FinDatePicker),
                      defaultValue: "",
                      defaultBindingMode: BindingMode.TwoWay,
                      propertyChanged: OnErrorChanged
                  );

        /// <summary>
        /// Defaults to false. A value of true means the error is shown, not that the input is
        /// valid.
        /// </summary>
        public static readonly BindableProperty _validText =
                 BindableProperty.Create(
                     propertyName: "FinIsValid",
                     returnType: typeof(bool),
                     declaringType: typeof(FinDatePicker),
                     defaultValue: false,
                     defaultBindingMode: BindingMode.TwoWay,
                     propertyChanged: OnIsValidChanged
                 );
        public DateWithEntry()
        {
            InitializeComponent();
            datepicker.Format = "yyyy-MM-dd";
            // Subscribed after InitializeComponent, because _dates is a XAML-named element and is
            // assigned only by that call.
            _dates.DateSelected += PickDate_DateSelected1;
        }

        /// <summary>
        /// A field initializer runs before the constructor body, so this picker already exists when
        /// its Format is set above.
        /// </summary>
        private DatePicker datepicker = new DatePicker();

        /// <summary>
        /// Runs when the user picks a date. It stamps the current time into FinUPIData.setOlderDate
        /// before formatting, recolours the label orange, then mirrors the date into the entry and
        /// into the bound property.
        /// </summary>
        private void PickDate_DateSelected1(object sender, DateChangedEventArgs e)
        {
            FinUPIData.setOlderDate = DateTime.Now;
            try
            {
                myLabel.TextColor = Color.FromHex("#ef6c00");
                
                // If sender is not a PastDatePicker, the cast yields null and the dereference
                // throws. The catch below then leaves the entry text unchanged, but the label
                // colour and time stamp have already been set. For example, 5 March 2020 becomes
                // "2020-03-05".
                var text = (sender as PastDatePicker).Date.ToString("yyyy-MM-dd");
                PickDate.Text = text.ToString();
                FinEntryText = text.ToString();
            }
            catch (Exception)
            {
                 
            }
        }
        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set { SetValue(_enabledProperty, value); }
        }

        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateWithEntry).OnenabledChanged((bool)oldValue, (bool)newValue);
        }

        void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
            {
                PickDate.IsEnabled = true;
            }
            else
            {
                PickDate.IsEnabled = false;
            }
        }
        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set { SetValue(_labelText, value); }
        }

        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateWithEntry).OnlablChanged((string)oldValue, (string)newValue);
        }

        void OnlablChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
            // Null and "" both hide the label, so an empty label takes no space.
            if (string.IsNullOrEmpty(newValue))
            {
                myLabel.IsVisible = false;
            }
            else
            {
                myLabel.IsVisible = true;
            }
        }
        public string LabelText
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        void LabelChanged(string oldValue, string newValue)
        {
            myLabel.Text = newValue;
        }

        static void LabelTextProperty(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateWithEntry).LabelChanged((string)oldValue, (string)newValue);
        }


        public string FinPlaceholder
        {
            get { return (string)GetValue(FinPlaceholderProperty); }
            set { SetValue(FinPlaceholderProperty, value); }
        }

        static void OnPointSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateWithEntry).OnPointSizeChanged((string)oldValue, (string)newValue);
        }

        void OnPointSizeChanged(string oldValue, string newValue)
        {
            PickDate.Placeholder = newValue;
        }

        public string FinEntryText
        {
            get { return (string)GetValue(FinEntryTextProperty); }
            set { SetValue(FinEntryTextProperty, value); }
        }

        static void OnEntryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateWithEntry).OnTextChanged((string)oldValue, (string)newValue);
        }


        /// <summary>
        /// Writing the same value back to FinEntryText does not raise this callback again, because
        /// the stored value is already equal.
        /// </summary>
        void OnTextChanged(string oldValue, string newValue)
        {
            PickDate.Text = newValue;
            FinEntryText = newValue;

        }

        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }

        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateWithEntry).OnerrorChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Every change, including clearing to "", moves focus to the entry.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            PickDate.Focus();


        }
        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }

        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateWithEntry).OnerrorChanged((bool)oldValue, (bool)newValue);

        }
  

        /// <summary>
        /// Example: setting FinIsValid to true shows ErrorLine and sets FinErrorText to "Please
        /// select DOB". That in turn fills ErrorMessg and focuses PickDate. Setting it to false
        /// hides the line and clears the text, which also refocuses the entry.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue == true)
            {
                ErrorLine.IsVisible = true;
                FinErrorText = "Please select DOB";
               
            }
            else
            {
                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }
        /// <summary>
        /// Focusing _dates brings up its date selection. Its DateSelected event then fills the
        /// entry.
        /// </summary>
        void onIconTap(object sender, EventArgs e)
        {
            _dates.Focus();
        }
    }
}
