/*
 * Renders the shared FinCheckBox element as a native Android CheckBox and keeps the two in sync
 * both ways. The native CheckedChange event writes Checked back to the element, and the element's
 * PropertyChanged handler pushes Checked and Text changes to the control. The native control is
 * built once, on the first element change, and tinted only on SDK levels above 20. When the
 * element is swapped, the handler moves from the old element to the new one.
 */
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using PrineRo.Components;
using PrineRo.Droid.CustomRenderer;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Views.View;
using CheckBox = Android.Widget.CheckBox;

[assembly: ExportRenderer(typeof(FinCheckBox), typeof(FinCheckBoxRenderer))]
namespace PrineRo.Droid.CustomRenderer
{
    public class FinCheckBoxRenderer : ViewRenderer<FinCheckBox, CheckBox>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<FinCheckBox> e)
        {
            base.OnElementChanged(e);


            // Detaching first means changes on a replaced element no longer drive this control.
            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= OldElement_PropertyChanged;
            }

            // The control is created only once; later element changes reuse it and only refresh
            // Text and Checked below.
            if (Control == null)
            {
                var checkbox = new Android.Widget.CheckBox(Context);
                checkbox.CheckedChange += Checbox_CheckedChange;

                var version = Android.OS.Build.VERSION.Sdk;
                var intversion = System.Convert.ToInt32(version);
                // ButtonTintList exists from API level 21, so for example SDK "21" passes and "19"
                // leaves the default tint.
                if (intversion > 20)
                {
                    this.ChangeCheckBoxColor(e.NewElement, null, checkbox);
                }

                SetNativeControl(checkbox);
            }

            Control.Text = e.NewElement.Text;
            Control.Checked = e.NewElement.Checked;

            Element.PropertyChanged += OldElement_PropertyChanged;
        }

        /// <summary>
        /// A null propertyName applies every setting, which is how the first call uses it;
        /// otherwise only the setting whose property name matches is applied.
        /// </summary>
        private void ChangeCheckBoxColor(FinCheckBox model, string propertyName, CheckBox checkBox)
        {

            if (propertyName == null || FinCheckBox.CheckedProperty.PropertyName == propertyName)
                checkBox.Checked = model.Checked;

            if (propertyName == null || FinCheckBox.CheckBoxColorProperty.PropertyName == propertyName)
            {

                // Every state set maps to the same color, so the tint does not change between
                // enabled, checked and pressed states.
                int[][] states = new int[][]{
                                    new [] { global::Android.Resource.Attribute.StateEnabled },
                                    new [] { global::Android.Resource.Attribute.StateEnabled },
                                    new [] { global::Android.Resource.Attribute.StateChecked },
                                    new [] { global::Android.Resource.Attribute.StatePressed }
                                };

                // The color is read from CheckColor even though the branch is chosen by
                // CheckBoxColorProperty.
                int color = model.CheckColor.ToAndroid();
                int[] colors = new int[]{
                color,
                color,
                color,
                color
            };
                var list = new ColorStateList(states, colors);
                checkBox.ButtonTintList = list;
            }

        }

        void Checbox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Writing the element raises its PropertyChanged, which then sets Control.Checked to
            // the value it already holds.
            Element.Checked = e.IsChecked;
        }

        void OldElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matching is by literal property name; any other property change, including color, is
            // ignored after creation.
            switch (e.PropertyName)
            {
                case "Checked":
                    Control.Checked = Element.Checked;
                    break;

                case "Text":
                    Control.Text = Element.Text;
                    break;
            }

        }
    }
}
