/*
 * Makes the native background of every Forms Entry on Android transparent, removing its underline,
 * once the native control exists.
 */
using Android.Graphics;
using PrineRo.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(UnderlineEntryRenderer))]
namespace PrineRo.Droid.CustomRenderers
{
    public class UnderlineEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
        }
    }
}
