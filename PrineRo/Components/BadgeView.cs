using Xamarin.Forms;

namespace PrineRo.Components
{
    // Small coloured count badge (pending approvals on the home menu).
    public class BadgeView : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(BadgeView), "0",
            propertyChanged: (b, o, n) => ((BadgeView)b).label.Text = (string)n);
        public static readonly BindableProperty BadgeColorProperty = BindableProperty.Create("BadgeColor", typeof(Color), typeof(BadgeView), Color.Red,
            propertyChanged: (b, o, n) => ((BadgeView)b).frame.BackgroundColor = (Color)n);

        readonly Label label = new Label { Text = "0", TextColor = Color.White, FontSize = 10, HorizontalTextAlignment = TextAlignment.Center };
        readonly Frame frame = new Frame { Padding = new Thickness(4, 1), CornerRadius = 8, HasShadow = false, BackgroundColor = Color.Red };

        public BadgeView()
        {
            frame.Content = label;
            Content = frame;
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }
}
