/*
 * Defines a Xamarin.Forms checkbox view whose state lives in three two-way bindable properties:
 * text, checked state and box color. Each property's static change callback casts the bindable
 * object back to the control and forwards the old and new values to an instance method. Only the
 * checked-state path notifies outside code, through the CheckedChanged delegate.
 */
using System;
using Xamarin.Forms;
using PrineRo.Helpers;

namespace PrineRo.Components
{
    public class FinCheckBox : View
    {
        /// <summary>
        /// Subscribers receive the control as sender and a BoolEventArgs whose Value holds the new
        /// checked state.
        /// </summary>
        public EventHandler CheckedChanged;

        public FinCheckBox()
        {

        }

        /// <summary>
        /// Registered as two-way with an empty-string default, so a bound source also receives text
        /// set on the control.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(FinCheckBox), "", BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnHeaderChanged), null);
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void OnHeaderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCheckBox)bindable).OnheaderChange((string)oldValue, (string)newValue);
        }

        void OnheaderChange(String oldValue, string newValue)
        {
            Text = newValue;
        }



        public static readonly BindableProperty CheckedProperty = BindableProperty.Create("Checked", typeof(Boolean), typeof(FinCheckBox), false, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnCheckedChanged), null);
        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set {  SetValue(CheckedProperty, value); }
        }

        private static void OnCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCheckBox)bindable).OncheckedChange((Boolean)oldValue, (Boolean)newValue);

        }

        void OncheckedChange(Boolean oldValue, Boolean newValue)
        {
            // Bindable properties run their change callback only when the value actually differs,
            // so setting Checked to its current value raises nothing.
            CheckedChanged?.Invoke(this, new BoolEventArgs() { Value = newValue });
        }
         

        /// <summary>
        /// Defaults to yellow and is exposed through the CheckColor wrapper below rather than a
        /// CheckBoxColor property.
        /// </summary>
        public static readonly BindableProperty CheckBoxColorProperty = BindableProperty.Create("CheckBoxColor", typeof(Color), typeof(FinCheckBox), Color.Yellow, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnCheckBoxColorChanged), null);
        
        public Color CheckColor
        {
            get { return (Color)base.GetValue(CheckBoxColorProperty); }
            set { SetValue(CheckBoxColorProperty, value); }
        }

        private static void OnCheckBoxColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FinCheckBox)bindable).OncheckboxcolorChange((Color)oldValue, (Color)newValue);

        }

        void OncheckboxcolorChange(Color oldValue, Color newValue)
        {
            CheckColor = newValue;
        }


    }
}
