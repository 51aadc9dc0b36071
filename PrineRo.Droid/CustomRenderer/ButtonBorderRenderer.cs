/*
 * Android renderer for Xamarin.Forms buttons that replaces the native background with a two-state
 * drawable. The normal state is a rounded, stroked fill and the pressed state is the theme's
 * highlight color with the same stroke and radius. When the element is a BorderButtonStyle, its
 * Padding is copied onto the native control first. Any exception while building the background is
 * caught and discarded, which leaves the existing background in place.
 */
namespace PrineRo.Droid.CustomRenderer
{
    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using PrineRo.CustemStyles;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Platform.Android;
    using Color = Android.Graphics.Color;

    public class ButtonBorderRenderer  : ButtonRenderer
    {
        /// <summary>
        /// Both drawables are kept as fields, and a new pair is built on every element change.
        /// </summary>
        private GradientDrawable _normal, _pressed;
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {


            base.OnElementChanged(e);
            PaddingButton();
            if (Control != null)
            {
                try
                {
                    if (Control != null)
                    {
                        Button button = e.NewElement;
                        _normal = new GradientDrawable();
                        // A Forms Color whose R, G and B are all -1 is Color.Default (unset), so
                        // the button falls back to a fixed dark fill instead of its own background
                        // color.
                        if (button.BackgroundColor.R == -1 && button.BackgroundColor.G == -1 && button.BackgroundColor.B == -1)
                        {
                            _normal.SetColor(Color.ParseColor("#ff2c2e2f"));

                        }
                        else
                        {
                            _normal.SetColor(button.BackgroundColor.ToAndroid());
                        }

                        // BorderWidth is truncated to whole pixels and BorderRadius is passed as a
                        // pixel radius with no density scaling; e.g. BorderWidth 1.5 gives a
                        // 1-pixel stroke.
                        _normal.SetStroke((int)(button.BorderWidth), button.BorderColor.ToAndroid());
                        _normal.SetCornerRadius(button.BorderRadius);

                        _pressed = new GradientDrawable();
                        // Reads the theme's activated-highlight color, and falls back to gray when
                        // the theme does not define it.
                        TypedArray a = Context.ObtainStyledAttributes(new int[] { Android.Resource.Attribute.ColorActivatedHighlight });
                        var color = a.GetColor(0, Color.Gray);

                        _pressed.SetColor(color);
                        _pressed.SetStroke((int)(button.BorderWidth), button.BorderColor.ToAndroid());
                        _pressed.SetCornerRadius(button.BorderRadius);

                        StateListDrawable states = new StateListDrawable();
                        states.AddState(new int[] { Android.Resource.Attribute.StatePressed }, _pressed);
                        // Order matters: StateListDrawable uses the first matching state set, and
                        // the empty set matches any state, so it has to follow the pressed entry.
                        states.AddState(new int[] { }, _normal);
                        Control.SetBackgroundDrawable(states);
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }
        /// <summary>
        /// Copies the Forms Padding, truncated to ints, onto the native view; other Button elements
        /// keep their native padding.
        /// </summary>
        void PaddingButton()
        {
            if (this.Element is BorderButtonStyle viewInstance)
            {
                this.Control.SetPadding((int)viewInstance.Padding.Left, (int)viewInstance.Padding.Top, (int)viewInstance.Padding.Right, (int)viewInstance.Padding.Bottom);
            }
        }
    }
}
