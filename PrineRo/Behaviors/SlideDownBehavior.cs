/*
 * Slides an attached view in from 50 units above while fading it in. On detach it plays the
 * reverse and then hides the view. Both phases run opacity and translation together over 400 ms.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PrineRo.Behaviors
{
    public class SlideDownBehavior : Behavior<View>
    {
        protected override async void OnAttachedTo(View bindable)
        {
            uint duration = 400;
            base.OnAttachedTo(bindable);
            bindable.Opacity = 0;
            bindable.TranslationY= -50;
            await Task.WhenAll(
                bindable.FadeTo(1, duration),
                bindable.TranslateTo(0, 0, duration));
        }

        protected override async void OnDetachingFrom(View bindable)
        {
            uint duration = 400;
            base.OnDetachingFrom(bindable);
            
            // Resets the view first so the exit animation always starts fully shown and at rest.
            bindable.IsVisible = true;
            bindable.Opacity = 1;
            bindable.TranslationY = 0;
            await Task.WhenAll(
                bindable.FadeTo(0, duration),
                bindable.TranslateTo(0, -50, duration));
            bindable.IsVisible = false;
        }
    }
}
