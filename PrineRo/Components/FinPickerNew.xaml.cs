/*
 * Wraps a Xamarin.Forms Picker in a reusable view whose bindable properties push values into the
 * XAML-defined parts: myPicker, myLabel, ErrorLine, ValidationLine, ErrorMessg and MainStack. Each
 * bindable property pairs a static propertyChanged callback with an instance handler that updates
 * those controls. When the selection changes, the handler stores the chosen string in
 * FinSelectedItem, raises FinSelectionIndexChanged, then shows or hides the error visuals.
 * InitializeComponent must run first, because the named controls are assigned there.
 */
using System;
using System.Collections;
using Xamarin.Forms;

namespace PrineRo.Components
{
    public partial class FinPickerNew : ContentView
    {
        public FinPickerNew()
        {
            InitializeComponent();
            // The text colour is parsed from the hex string held in
            // ObvaTro.FinUPIData.EntryTextColor at construction time, so later changes to that
            // value do not reach an existing picker.
            myPicker.TextColor = Color.FromHex(ObvaTro.FinUPIData.EntryTextColor);
            // Pointing the content's binding context at the view itself lets the XAML children
            // bind to this control's own properties instead of to the context inherited from the
            // page.
            Content.BindingContext = this;
            myPicker.SelectedIndexChanged += MyPicker_SelectedIndexChanged;
            try
            {
                // Android shows the icon and the "Choose" title, iOS sets only the title and
                // leaves the icon at its XAML visibility, and every other platform hides the icon
                // and clears the title.
                if (Device.RuntimePlatform == "Android")
                {
                    account_pick_pickerIcon.IsVisible = true;
                    myPicker.Title = "Choose";

                }
                else if (Device.OS == TargetPlatform.iOS)
                {
                    myPicker.Title = "Choose";
                }
                else
                {
                    account_pick_pickerIcon.IsVisible = false;
                    myPicker.Title = "";
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// A plain field, not a bindable property, so bindings get no change notice; it is null
        /// while nothing is selected.
        /// </summary>
        public string FinSelectedItem;
        public event EventHandler FinSelectionIndexChanged;
        private async void MyPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The timestamp is written before the try block, so it is updated on every selection
            // change even if the rest of the handler throws.
            ObvaTro.FinUPIData.setOlderDate = DateTime.Now;
            try
            {
                Picker pck = sender as Picker;
                // A SelectedIndex of -1 (for example after FinIsChecked is set false) yields null
                // instead of reading Items[-1].
                FinSelectedItem = pck.SelectedIndex >= 0 ? pck.Items[pck.SelectedIndex] : null;
                // Subscribers run before the error visuals update, and they receive the inner
                // Picker as sender rather than this view.
                FinSelectionIndexChanged?.Invoke(sender, e);
                if (string.IsNullOrEmpty(FinSelectedItem))
                {
                    ErrorLine.IsVisible = true;
                    ValidationLine.BackgroundColor = Color.Red;

                }
                else
                {
                    // The label is recoloured only on a valid pick; clearing the selection later
                    // leaves it in the primary colour.
                    myLabel.TextColor = Color.FromHex(ObvaTro.FinUPIData.PrimaryColor);
                    ErrorLine.IsVisible = false;
                    ValidationLine.BackgroundColor = Color.Transparent;
                }
            }
            catch (Exception ex)
            {

                ex.Message.ToString();
            }
        }

        #region FinEntry Setting

        #region Label Text
        /// <summary>
        /// Property-changed callbacks fire only when the value changes, so the label keeps its XAML
        /// visibility until FinLabelText is first assigned.
        /// </summary>
        public static readonly BindableProperty _labelText = BindableProperty.Create("FinLabelText", typeof(string),
            typeof(FinPickerNew), "", BindingMode.TwoWay, propertyChanged: OnLabelChanged);
        public string FinLabelText
        {
            get => (string)GetValue(_labelText); set => SetValue(_labelText, value);
        }
        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnlablChanged((string)oldValue, (string)newValue);
        }
        void OnlablChanged(string oldValue, string newValue)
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
        #endregion

        #region Label Text 2

        /// <summary>
        /// Assigning LabelText2 replaces the title set by the constructor on every platform,
        /// including those where the constructor cleared it.
        /// </summary>
        public static readonly BindableProperty LabelProperty2 = BindableProperty.Create("LabelText2",
            typeof(string), typeof(FinPickerNew), "Choose", BindingMode.TwoWay, propertyChanged: LabelTextProperty2);
        public string LabelText2
        {
            get => (string)GetValue(LabelProperty2);
            set => SetValue(LabelProperty2, value);
        }
        private static void LabelTextProperty2(BindableObject bindable, Object oldValue, Object newValue)
        {
            ((FinPickerNew)bindable).LabelChanged2((string)oldValue, (string)newValue);
        }
        void LabelChanged2(string oldValue, string newValue)
        {
            myPicker.Title = newValue;
        }
        #endregion

        #region IsMandatory
        /// <summary>
        /// Setting IsMandatory only copies its value into IsValid; no other member here reads
        /// IsValid.
        /// </summary>
        public static readonly BindableProperty _isMandatory = BindableProperty.Create("IsMandatory", typeof(bool), typeof(FinMpinEntry), false, BindingMode.TwoWay, propertyChanged: OnMandatoryChanged);
        public bool IsMandatory
        {
            get => (bool)GetValue(_isMandatory);
            set => SetValue(_isMandatory, value);
        }

        static void OnMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnMandatoryChanged((bool)oldValue, (bool)newValue);
        }

        void OnMandatoryChanged(bool oldValue, bool newValue)
        {
            IsValid = newValue;
        }
        #endregion

        #region Error Text
        public bool IsValid { get; set; }
        public static readonly BindableProperty _errorText =
            BindableProperty.Create("FinErrorText", typeof(string), typeof(FinPickerNew), "", BindingMode.TwoWay, propertyChanged: OnErrorChanged);
        public string FinErrorText { get => (string)GetValue(_errorText); set => SetValue(_errorText, value); }
        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnerrorChanged((string)oldValue, (string)newValue);
        }
        /// <summary>
        /// Any change to FinErrorText, including being cleared when FinIsValid turns false, moves
        /// focus to the picker.
        /// </summary>
        void OnerrorChanged(string oldValue, string newValue)
        {
            ErrorMessg.Text = newValue;
            myPicker.Focus();
        }
        #endregion

        #region ShowError
        /// <summary>
        /// A true value shows the error line and a preset message; false hides both.
        /// </summary>
        public static readonly BindableProperty _validText =
            BindableProperty.Create("FinIsValid", typeof(bool), typeof(FinPickerNew), false, BindingMode.TwoWay, propertyChanged: OnIsValidChanged);
        public bool FinIsValid { get => (bool)GetValue(_validText); set => SetValue(_validText, value); }
        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// This overload takes bools and is picked by argument type, separate from the string
        /// handler for FinErrorText.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                ErrorLine.IsVisible = true;
                // Assigning FinErrorText triggers the string handler, which copies the text into
                // ErrorMessg and focuses the picker.
                FinErrorText = "Please Enter Something";
            }
            else
            {

                ErrorLine.IsVisible = false;
                FinErrorText = "";
            }
        }
        #endregion
        #endregion

        #region Picker List
        public static readonly BindableProperty _selectedIndex =
            BindableProperty.Create("FinSelectedIndex", typeof(int), typeof(FinPickerNew), 0, BindingMode.TwoWay, propertyChanged: OnIndexChanged);
        public int FinSelectedIndex { get => (int)GetValue(_selectedIndex); set => SetValue(_selectedIndex, value); }
        static void OnIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnindexChanged((int)oldValue, (int)newValue);
        }
        void OnindexChanged(int oldValue, int newValue)
        {
            // Setting the picker's index raises SelectedIndexChanged when it differs, so
            // MyPicker_SelectedIndexChanged runs too: FinSelectedIndex = 2 stores Items[2] in
            // FinSelectedItem, raises the event and hides the red line, and the title is then
            // cleared.
            myPicker.SelectedIndex = newValue;
            myPicker.Title = "";
            if (string.IsNullOrEmpty(newValue.ToString()))
            {
                ErrorLine.IsVisible = true;
            }
            else
            {
                ErrorLine.IsVisible = false;
            }
        }

        public static readonly BindableProperty _ItemSource =
            BindableProperty.Create("FinPickerItemSource", typeof(IEnumerable), typeof(FinPickerNew), null, BindingMode.TwoWay, propertyChanged: OnItemsChanged);
        public IEnumerable FinItemSource { get => (IEnumerable)GetValue(_ItemSource); set => SetValue(_ItemSource, value); }
        static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnitemsChanged((IEnumerable)oldValue, (IEnumerable)newValue);
        }
        void OnitemsChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // Only null hides the picker; any non-null source, even an empty collection, makes it
            // visible.
            myPicker.ItemsSource = newValue;
            if (myPicker.ItemsSource == null)
                myPicker.IsVisible = false;
            else
                myPicker.IsVisible = true;
        }
        #endregion

        #region Enable/Disable
        public static readonly BindableProperty _enabledProperty =
            BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(FinPickerNew), true, BindingMode.TwoWay, propertyChanged: OnIsEnabledChanged);
        public bool FinIsEnabled { get => (bool)GetValue(_enabledProperty); set => SetValue(_enabledProperty, value); }
        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnenabledChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Only the inner picker is enabled or disabled; the surrounding view and its label stay as
        /// they are.
        /// </summary>
        void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                myPicker.IsEnabled = true;
            }
            else
            {
                myPicker.IsEnabled = false;
            }
        }

        #endregion

        #region visible
        public static readonly BindableProperty _visibleProperty =
            BindableProperty.Create("FinIsVisible", typeof(bool), typeof(FinPickerNew), true, BindingMode.TwoWay, propertyChanged: OnIsVisibleChanged);
        public bool FinIsVisible { get => (bool)GetValue(_visibleProperty); set => SetValue(_visibleProperty, value); }
        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OnvisibleChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// MainStack is toggled rather than the ContentView's own IsVisible.
        /// </summary>
        void OnvisibleChanged(bool oldValue, bool newValue)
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
        #endregion

        public static readonly BindableProperty _checkedProperty =
            BindableProperty.Create("FinIsChecked", typeof(bool), typeof(FinPickerNew), true, BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);
        public bool FinIsChecked { get => (bool)GetValue(_checkedProperty); set => SetValue(_checkedProperty, value); }
        static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinPickerNew)bindable).OncheckedChanged((bool)oldValue, (bool)newValue);
        }
        void OncheckedChanged(bool oldValue, bool newValue)
        {
            // Only a false value acts: the index becomes -1, the selection handler sets
            // FinSelectedItem to null and turns the validation line red, and setting true again
            // does not restore the previous choice.
            if (!newValue)
                myPicker.SelectedIndex = -1;
        }
    }
}
