/*
 * Gives CustomStackLayout elements with HasShadow set an Android elevation and translation Z of
 * 120, so the platform draws a shadow under the layout.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrineRo.Droid.CustomRenderer;
using PrineRo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomStackLayout), typeof(StackShadowRenderer))]
namespace PrineRo.Droid.CustomRenderer
{
    public class StackShadowRenderer : VisualElementRenderer<StackLayout>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);
            // Any StackLayout that is not a CustomStackLayout is left as the base renderer draws
            // it.
            var control = e.NewElement as CustomStackLayout;
            if (control == null)
                return;

            // HasShadow is read only here, when the element is attached.
            if (control.HasShadow)
            {
                ViewGroup.Elevation = 120;
                ViewGroup.TranslationZ = 120;
            }
        }
    }
}
