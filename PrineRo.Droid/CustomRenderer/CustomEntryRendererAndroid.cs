/*
 * Styles every Forms Entry on Android with a bundled medium-weight font at 14sp and a gray tint on
 * the native background, which draws the underline. It swaps to a different font asset whenever
 * FontFamily changes.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using PrineRo.Droid.CustomRenderer;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(CustomEntryRendererAndroid))]
namespace PrineRo.Droid.CustomRenderer
{
    public class CustomEntryRendererAndroid : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control == null || Element == null)
            {
                return;
            }

            Typeface typeface = Typeface.CreateFromAsset(Forms.Context.Assets, "Asap-Medium.ttf");
            Control.Typeface = typeface;
            Control.SetTypeface(typeface, TypefaceStyle.Normal);
            // This size persists after a FontFamily change, because that handler only replaces the
            // typeface.
            Control.TextSize = 14;

            // API level 21 and above tint the background through BackgroundTintList; older levels
            // instead paint the same gray over the background drawable with a SrcAtop color
            // filter.
            if((int)Build.VERSION.SdkInt >= 21)
            {
                Control.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.Rgb(166, 166, 166));
            } else
            {
                Control.Background.SetColorFilter(Android.Graphics.Color.Rgb(166, 166, 166), PorterDuff.Mode.SrcAtop);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if ((Control == null) || (Element == null))
            {
                return;
            }

            // Any FontFamily change sets the Raleway asset, not the Asap font used at creation.
            if (e.PropertyName == Entry.FontFamilyProperty.PropertyName)
            {
                Typeface typeface = Typeface.CreateFromAsset(Forms.Context.Assets, "Raleway-Regular.ttf");
                Control.Typeface = typeface;
            }
        }
    }
}
