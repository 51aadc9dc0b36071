/*
 * Draws a vertical pink-red gradient behind the children of every Forms StackLayout on Android,
 * and repaints it each time child drawing is dispatched.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrineRo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(StackLayout), typeof(GradientColorRenderer))]
namespace PrineRo.Droid.CustomRenderer
{
    public class GradientColorRenderer : VisualElementRenderer<StackLayout>
    {

        protected override void DispatchDraw(Android.Graphics.Canvas canvas)
        {
            // Positions for the three colors along the view's height; past 0.75 the last color
            // fills the rest, and Mirror only affects area outside 0 to Height.
            float[] floats = new float[] { 0f, 0.55f, 0.75f };
            // The shader runs from y 0 to Height, so it follows the current height; e.g. with
            // Height 1000 the middle color sits at y 550.
            LinearGradient linearGradient = new LinearGradient(0, 0, 0, Height, new int[] { Android.Graphics.Color.Rgb(209, 29, 104), Android.Graphics.Color.Rgb(210, 26, 91), Android.Graphics.Color.Rgb(209, 29, 104) }, floats, Shader.TileMode.Mirror);
            Paint paint = new Paint() { Dither = true };
            paint.SetShader(linearGradient);
            // DrawPaint fills the whole clip before base.DispatchDraw, so the children are drawn
            // on top of the gradient.
            canvas.DrawPaint(paint);
            base.DispatchDraw(canvas);
        }

        private Xamarin.Forms.Color StartColor { get; set; }
        private Xamarin.Forms.Color EndColor { get; set; }
        private Xamarin.Forms.Color CenterColor { get; set; }

        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);

            // When an old element is being replaced, the method returns right after the base call.
            if (e.OldElement != null)
            {
                return;
            }

            var element = this.Element;
        }
    }
}
