/*
 * Label renderer that sets each Forms Label's native text to a bundled medium-weight font asset
 * whenever its element changes.
 */
using Android.Graphics;
using PrineRo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Label), typeof(FontEffect))]
namespace PrineRo.Droid.CustomRenderer
{
    class FontEffect : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // The asset is read again on each element change, and later FontFamily updates are not
            // handled.
            Typeface typeface = Typeface.CreateFromAsset(Forms.Context.Assets, "Asap-Medium.ttf");
            Control.Typeface = typeface;
        }
    }
}
