using Xamarin.Forms;

namespace PrineRo.CustemStyles
{
    // Rounded box drawn by CircleViewRenderer.
    public class CircleView : BoxView
    {
        public static new readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(CircleView), 0.0);

        public new double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }

    // Button whose Padding ButtonBorderRenderer applies to the native control.
    public class BorderButtonStyle : Button
    {
    }
}
