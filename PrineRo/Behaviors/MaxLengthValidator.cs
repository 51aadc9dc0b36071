/*
 * Trims an Entry's text to the bindable MaxLength, handling TextChanged from attach until detach
 * and keeping only the first MaxLength characters of longer text.
 */
using Xamarin.Forms;

namespace PrineRo.Behaviors
{
    public class MaxLengthValidator : Behavior<Entry>
    {

        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create("MaxLength", typeof(int), typeof(MaxLengthValidator), 0);

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += bindable_TextChanged;
        }

        void bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
           
            // Setting the trimmed Text fires this handler again, which then does nothing because
            // the length equals MaxLength; with the default MaxLength of 0, all text is cut to
            // empty.
            if (e.NewTextValue != null && e.NewTextValue.Length > 0 && e.NewTextValue.Length > MaxLength)
            {
                ((Entry)sender).Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= bindable_TextChanged;
        }
    }
}
