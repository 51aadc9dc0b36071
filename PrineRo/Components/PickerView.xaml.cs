/*
 * Wraps a platform Picker in a reusable view with a caption label, an error message, an error line
 * and a validation underline, and exposes them as two-way bindable properties. Each property's
 * static change callback casts the bindable to PickerView and forwards to an instance handler that
 * updates the named child elements. Items flow from FinItemSource into ItemsSource, which rebuilds
 * the picker's list as strings. Selection flows both ways between SelectedItem and the picker's
 * SelectedIndex through two same-named handlers. Because selection is matched by text against the
 * loaded list, items must be loaded before SelectedItem is set, or the selection is lost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PrineRo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickerView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(System.Collections.IEnumerable), typeof(PickerView), null, propertyChanged: OnItemsSourceChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        /// <summary>
        /// Declared as string with an empty default even though the CLR wrapper below is typed
        /// object; matching against the picker uses only the string form.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(string), typeof(PickerView), "", propertyChanged: OnSelectedItemChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        public static readonly BindableProperty _labelText = BindableProperty.Create("FinLabelText", typeof(string), typeof(PickerView), "", propertyChanged: OnLabelChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        public static readonly BindableProperty _errorText = BindableProperty.Create("FinErrorText", typeof(string), typeof(PickerView), "", propertyChanged: OnErrorChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        public static readonly BindableProperty _validText = BindableProperty.Create("FinIsValid", typeof(bool), typeof(PickerView), false, propertyChanged: OnIsValidChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        /// <summary>
        /// Outer entry point for items: its handler copies the value into ItemsSource, which does
        /// the actual rebuild, and toggles the picker's visibility.
        /// </summary>
        public static readonly BindableProperty _ItemSource = BindableProperty.Create("FinPickerItemSource", typeof(System.Collections.IEnumerable), typeof(PickerView), defaultValue: null, propertyChanged: OnItemsChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        public static readonly BindableProperty _enabledProperty = BindableProperty.Create("FinIsEnabled", typeof(bool), typeof(PickerView), defaultValue: true, propertyChanged: OnIsEnabledChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        public static readonly BindableProperty _visibleProperty = BindableProperty.Create("FinIsVisible", typeof(bool), typeof(PickerView), defaultValue: true, propertyChanged: OnIsVisibleChanged, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);
        public static readonly BindableProperty _textColor = BindableProperty.Create("FinTextColor", typeof(Color), typeof(PickerView), defaultValue: default(Color), propertyChanged: OnTextColor, defaultBindingMode: Xamarin.Forms.BindingMode.TwoWay);

        /// <summary>
        /// Raised only when the picker reports an index inside the item range; FinSelectedItem
        /// keeps the last picked text and is not cleared when the selection resets to -1.
        /// </summary>
        public event EventHandler FinSelectionIndexChanged;
        public string FinSelectedItem;

        public bool IsValid { get; set; }

        public PickerView()
        {
            InitializeComponent();
            // Binds to the (object, EventArgs) overload, because only that signature matches
            // EventHandler.
            this.pickerValue.SelectedIndexChanged += OnSelectedIndexChanged;
            try
            {
                // Android shows the icon and a "Select" title, iOS sets only the title and leaves
                // the icon as the XAML defines it, and other platforms hide the icon and blank the
                // title; any exception here is swallowed, leaving the XAML defaults.
                if (Device.RuntimePlatform == "Android")
                {
                    this.account_pick_pickerIcon.IsVisible = true;
                    this.pickerValue.Title = "Select";
                }
                else if (Device.OS == TargetPlatform.iOS)
                {
                    this.pickerValue.Title = "Select";
                }
                else
                {
                    this.account_pick_pickerIcon.IsVisible = false;
                    this.pickerValue.Title = "";
                }
            }
            catch (Exception)
            {
            }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }
        static void OnItemsSourceChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (PickerView)bindable;
            control.OnItemsChanged(oldvalue, newvalue);
        }
        /// <summary>
        /// Rebuilds the list from scratch, adding each non-null item as its ToString text, so [1,
        /// null, 3] yields "1" and "3"; the current SelectedItem is not reapplied afterwards.
        /// </summary>
        void OnItemsChanged(object oldValue, object newValue)
        {
            try
            {
                this.pickerValue.Items.Clear();
                if (newValue != null)
                {
                    foreach (var item in newValue as System.Collections.IEnumerable)
                    {
                        if (item != null)
                            this.pickerValue.Items.Add(item.ToString());
                    }
                }
            }
            catch (Exception)
            {
                // On any exception the list is cleared and filled once more; a second failure is
                // swallowed, keeping whatever items were added before it.
                this.pickerValue.Items.Clear();
                if (newValue != null)
                {
                    try
                    {
                        foreach (var item in newValue as System.Collections.IEnumerable)
                        {
                            if (item != null)
                                this.pickerValue.Items.Add(item.ToString());
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set
            {
                SetValue(SelectedItemProperty, value);
            }
        }
        static void OnSelectedItemChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (PickerView)bindable;
            control.OnSelectedIndexChanged(oldvalue, newvalue);
        }
        public void OnSelectedIndexChanged(object oldvalue, object newvalue)
        {
            // Looks the text up among the loaded items; with items "A","B" and value "B" the index
            // becomes 1, while a non-string or absent value gives -1, which clears the picker's
            // selection.
            this.pickerValue.SelectedIndex = this.pickerValue.Items.IndexOf(newvalue as string);
        }
        public void OnSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            // Filters out the -1 reported when the selection is cleared, so SelectedItem and
            // FinSelectedItem keep their previous values in that case.
            if (this.pickerValue.SelectedIndex >= 0 && this.pickerValue.SelectedIndex <= this.pickerValue.Items.Count - 1)
            {
                // Writing SelectedItem pushes the text out through the two-way binding and runs
                // the bindable callback, which sets SelectedIndex back to the same index just
                // read.
                this.SelectedItem = this.pickerValue.Items[this.pickerValue.SelectedIndex];
                this.FinSelectedItem = this.pickerValue.Items[this.pickerValue.SelectedIndex];

                // Subscribers run before the error line and underline below are updated, so they
                // see the previous error state.
                if (this.FinSelectionIndexChanged != null)
                    this.FinSelectionIndexChanged(sender, eventArgs);

                // Only an item whose text is empty marks an error here; any non-empty pick hides
                // the error line and clears the underline colour.
                if (string.IsNullOrEmpty(FinSelectedItem))
                {
                    this.ErrorLine.IsVisible = true;
                    this.ValidationLine.BackgroundColor = Color.Red;
                }
                else
                {
                    this.ErrorLine.IsVisible = false; this.ValidationLine.BackgroundColor = Color.Transparent;
                }
            }
        }

        public string FinLabelText
        {
            get { return (string)GetValue(_labelText); }
            set
            {
                SetValue(_labelText, value);
            }
        }
        static void OnLabelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickerView)bindable;
            control.OnlablChanged((string)oldValue, (string)newValue);
        }
        void OnlablChanged(string oldValue, string newValue)
        {
            // The label is hidden when the text is null or empty, so no blank caption occupies
            // space.
            this.myLabel.Text = newValue;
            if (string.IsNullOrEmpty(newValue))
            {
                this.myLabel.IsVisible = false;
            }
            else
            {
                this.myLabel.IsVisible = true;
            }
        }

        public string FinErrorText
        {
            get { return (string)GetValue(_errorText); }
            set
            {
                SetValue(_errorText, value);
            }
        }
        static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickerView)bindable;
            control.OnerrorChanged((string)oldValue, (string)newValue);
        }
        void OnerrorChanged(string oldValue, string newValue)
        {
            // Shown verbatim; the FinIsValid handler also writes this property, so a bound value
            // is replaced whenever FinIsValid changes.
            this.ErrorMessg.Text = newValue;
        }

        public bool FinIsValid
        {
            get { return (bool)GetValue(_validText); }
            set
            {
                SetValue(_validText, value);
            }
        }
        static void OnIsValidChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickerView)bindable;
            control.OnerrorChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// True shows the error line and sets a fixed message through FinErrorText; false hides the
        /// line and empties the text. The underline colour is left alone, since only the selection
        /// handler sets it.
        /// </summary>
        void OnerrorChanged(bool oldValue, bool newValue)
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

        public System.Collections.IEnumerable FinItemSource
        {
            get { return (IEnumerable)GetValue(_ItemSource); }
            set
            {
                SetValue(_ItemSource, value);
            }
        }
        static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickerView)bindable;
            control.OnitemsChanged((IEnumerable)oldValue, (IEnumerable)newValue);
        }
        /// <summary>
        /// Assigning ItemsSource triggers the rebuild through its own callback; a null source hides
        /// the picker alone, leaving the label and error elements as they are.
        /// </summary>
        void OnitemsChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            this.ItemsSource = newValue;
            if (ItemsSource == null)
            {
                this.pickerValue.IsVisible = false;
            }
            else
            {
                this.pickerValue.IsVisible = true;
            }
        }

        public bool FinIsEnabled
        {
            get { return (bool)GetValue(_enabledProperty); }
            set
            {
                SetValue(_enabledProperty, value);
            }
        }
        static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickerView)bindable;
            control.OnenabledChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Affects only the inner picker; the label and error elements stay as they are.
        /// </summary>
        void OnenabledChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                this.pickerValue.IsEnabled = true;
            }
            else
            {
                this.pickerValue.IsEnabled = false;
            }
        }

        public bool FinIsVisible
        {
            get { return (bool)GetValue(_visibleProperty); }
            set
            {
                SetValue(_visibleProperty, value);
            }
        }
        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickerView)bindable;
            control.OnvisibleChanged((bool)oldValue, (bool)newValue);
        }
        /// <summary>
        /// Toggles the inner MainStack rather than this view's own IsVisible property.
        /// </summary>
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

        public Color FinTextColor
        {
            get { return (Color)GetValue(_textColor); }
            set
            {
                SetValue(_textColor, value);
            }
        }
        static void OnTextColor(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PickerView)bindable;
            control.OnTextColor((Color)oldValue, (Color)newValue);
        }
        /// <summary>
        /// The colour applies only to the caption label, not to the picker's text.
        /// </summary>
        void OnTextColor(Color oldValue, Color newValue)
        {
            this.myLabel.TextColor = newValue;
        }
    }
}
