/*
 * Adds two bindable properties to StackLayout, a shadow flag defaulting to false and a StackLayout
 * reference defaulting to null, so bindings and styles can set them.
 */
using Xamarin.Forms;

namespace PrineRo.Helpers
{
    public class CustomStackLayout : StackLayout
    {
        public static readonly BindableProperty HasShadowProperty =
            BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(StackLayout), false);

        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        public static readonly BindableProperty FrameLayProperty =
            BindableProperty.Create(nameof(FrameLay), typeof(StackLayout), typeof(CustomStackLayout), null);

        /// <summary>
        /// Only stored here; this class never reads it, so it stays null until set.
        /// </summary>
        public StackLayout FrameLay
        {
            get { return (StackLayout)GetValue(FrameLayProperty); }
            set { SetValue(FrameLayProperty, value); }
        }

    }
}
