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

        public StackLayout FrameLay
        {
            get { return (StackLayout)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

    }
}
