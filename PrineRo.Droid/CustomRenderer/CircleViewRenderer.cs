/*
 * Renders CircleView as a box clipped to a rounded rectangle whose corner radius comes from the
 * element's CornerRadius in density-independent pixels. OnElementChanged converts the radius to
 * pixels, OnSizeChanged builds the clip path from the current bounds and that radius, and Draw
 * clips to the path before the base box drawing runs. Exceptions in each of these steps are
 * swallowed.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using PrineRo.CustemStyles;
using PrineRo.Droid.CustomRenderer;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using CircleView = PrineRo.CustemStyles.CircleView;

[assembly: ExportRenderer(typeof(CircleView), typeof(CircleViewRenderer))]
namespace PrineRo.Droid.CustomRenderer
{
    public class CircleViewRenderer : BoxRenderer
    {
        private float _cornerRadius;
        private RectF _bounds;
        private Path _path;

        protected override void OnElementChanged(ElementChangedEventArgs<BoxView> e)
        {
            base.OnElementChanged(e);

            try
            {
                if (Element == null)
                    return;

                var element = (CircleView)Element;

                // Converts dp to pixels; e.g. CornerRadius 10 at a display density of 2 gives a
                // 20-pixel radius.
                _cornerRadius = TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)element.CornerRadius, Context.Resources.DisplayMetrics);
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            try
            {
                base.OnSizeChanged(w, h, oldw, oldh);

                // Bounds are replaced only when both width and height change; if only one of them
                // changes, the previous bounds are kept.
                if (w != oldw && h != oldh)
                {
                    _bounds = new RectF(0, 0, w, h);
                }

                // The path is rebuilt on every size change from the stored bounds and radius.
                _path = new Path();
                _path.Reset();
                _path.AddRoundRect(_bounds, _cornerRadius, _cornerRadius, Path.Direction.Cw);
                _path.Close();
            }
            catch (Exception ex)
            {
            }
        }

        public override void Draw(Canvas canvas)
        {
            try
            {
                // Saving before the clip and restoring after drawing keeps the clip from affecting
                // later drawing on the same canvas.
                canvas.Save();
                canvas.ClipPath(_path);
                base.Draw(canvas);
                canvas.Restore();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
