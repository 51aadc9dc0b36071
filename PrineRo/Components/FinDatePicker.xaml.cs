/*
 * A Xamarin.Forms view that wraps a date picker with a label, an error line and a validation
 * underline. Picking a date stamps FinUPIData.setOlderDate with the current time, recolors the
 * label and stores the sender. If IsMandatory is set, it also updates IsValid and the error
 * visuals. LabelText, FinErrorText and FinIsValid are bindable properties whose change callbacks
 * push values into the child views, and FinIsValid drives FinErrorText in turn. Changing
 * IsMandatory copies its new value into IsValid.
 */
using System;
using Xamarin.Forms;
using PrineRo.ObvaTro;

namespace PrineRo.Components
{
    public partial class FinDatePicker : ContentView
    {
        public DatePic FinDateItem;

        public bool IsValid { get; set; }
        public FinDatePicker()
        {
            InitializeComponent();

            // PickDate is created by InitializeComponent, so the handler can only be attached
            // after that call.
            PickDate.DateSelected += PickDate_DateSelected1;
           
        }
        public string DateItem;
        private void PickDate_DateSelected1(object sender, DateChangedEventArgs e)
        {
            // This runs before the try block, so the timestamp is recorded on every selection even
            // if the code below throws.
            FinUPIData.setOlderDate = DateTime.Now;
            try
            {
                Mobile.TextColor = (Color.FromHex("#ef6c00"));
                // If the sender is not a DatePic, the cast gives null and FinDate.ToString()
                // throws. The empty catch then swallows it, leaving FinDateItem null and DateItem
                // at its previous value.
                var FinDate = sender as DatePic;
                FinDateItem = FinDate;
                DateItem = FinDate.ToString();
            }
            catch (Exception ee)
            {

            }
            // Validity is recomputed only for mandatory fields. Otherwise IsValid keeps whatever
            // value it last had.
            if (IsMandatory)
            {
                if (!string.IsNullOrEmpty(PickDate.Date.ToString()))
                {
                    this.ErrorLine.IsVisible = false;
                    this.ValidationLine.BackgroundColor = Color.Transparent;
                    IsValid = true;
                }
                else
                {
                    this.ErrorLine.IsVisible = true;
                    ValidationLine.BackgroundColor = Color.Red;
                    IsValid = false;
                }
            }
        }

       
        /// <summary>
        /// The callback fires only when the value actually changes. Assigning false while the value
        /// is still the default false does not touch IsValid.
        /// </summary>
        public static readonly BindableProperty _isMandatory =
            BindableProperty.Create(propertyName: "IsMandatory",
                returnType: typeof(bool),
                declaringType: typeof(FinDatePicker),
                defaultValue: default(bool),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnMandatoryChanged);
        public bool IsMandatory
        {
            get { return (bool)GetValue(_isMandatory); }
            set { SetValue(_isMandatory, value); }
        }

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinDatePicker)bindable;
            control.OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Making the field mandatory marks it valid at once. It stays valid until the next date
        /// selection reruns the check.
        /// </summary>
        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }


        //  Label bindable properties
        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(propertyName: "LabelText",
                returnType: typeof(string),
                declaringType: typeof(FinDatePicker),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: LabelTextProperty);
        public string LabelText
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        static void LabelTextProperty(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinDatePicker)bindable;
            control.LabelChanged((string)oldValue, (string)newValue);
        }

        void LabelChanged(string oldValue, string newValue)
        {
            // Mobile is the label view, which the date handler also recolors.
            this.Mobile.Text = newValue;
        }


        // Error text
        public static readonly BindableProperty _errorText =
            BindableProperty.Create(propertyName: "FinErrorText",
                returnType: typeof(string),
                declaringType: typeof(FinDatePicker),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnErrorChanged);
        public string FinErrorText

        {
            get { return (string)GetValue(_errorText); }
            set { SetValue(_errorText, value); }
        }

        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinDatePicker)bindable;
            control.OnerrorChanged((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Every change, including clearing the text to "", also requests focus on the picker.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            this.ErrorMessg.Text = newValue;
            PickDate.Focus();

        }


        // Validation bindable properties
        public static readonly BindableProperty _validText =
            BindableProperty.Create(propertyName: "FinIsValid",
                returnType: typeof(bool),
                declaringType: typeof(FinDatePicker),
                defaultValue: default(bool),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnIsValidChanged);
        public bool FinIsValid

        {
            get { return (bool)GetValue(_validText); }
            set { SetValue(_validText, value); }
        }

        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FinDatePicker)bindable;
            control.OnerrorChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// This overload handles FinIsValid. For example, setting FinIsValid to true shows
        /// ErrorLine and sets FinErrorText to "Please select DOB". That fires OnErrorChanged, which
        /// copies the text into ErrorMessg and focuses PickDate. Setting it to false hides the line
        /// and clears the text, which also refocuses the picker.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.ErrorLine.IsVisible = true;
                FinErrorText = "Please select DOB";
            }
            else
            {
                this.ErrorLine.IsVisible = false;
                FinErrorText = "";
            }

        }
    }
}
