/*
 * Applies bundled font assets to every Forms Button on Android. The medium weight is set when the
 * native control is created, and the bold weight at size 16 is set when the FontFamily property
 * changes.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrineRo.Droid.CustomRenderer;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Button), typeof(CustomButtonRenderer))]
namespace PrineRo.Droid.CustomRenderer
{
    public class CustomButtonRenderer : ButtonRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (Control == null || Element == null)
            {
                return;
            }

            // The font is loaded from the app's assets folder on each element change, and only
            // once both the control and the element exist.
            Typeface typeface = Typeface.CreateFromAsset(Forms.Context.Assets, "Asap-Medium.ttf");
            Control.Typeface = typeface;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if ((Control == null) || (Element == null))
            {
                return;
            }

            // Any FontFamily change, whatever its new value, switches the control to the bold
            // asset.
            if (e.PropertyName == Button.FontFamilyProperty.PropertyName)
            {
                Typeface typeface = Typeface.CreateFromAsset(Forms.Context.Assets, "Asap-Bold.ttf");
                Control.Typeface = typeface;
                Control.SetTypeface(typeface, TypefaceStyle.Normal);
                // The TextView TextSize setter takes scaled pixels, so this is 16sp.
                Control.TextSize = 16;
            }
        }
    }
}
