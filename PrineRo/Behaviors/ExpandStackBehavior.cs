/*
 * Animates a StackLayout's HeightRequest over 400 ms on attach and detach, revealing or hiding its
 * second child. Attaching grows it from its height minus that child's height to its full height,
 * and detaching reverses this. Both skip an unmeasured layout (negative height) or one with fewer
 * than two children.
 */
using Xamarin.Forms;

namespace PrineRo.Behaviors
{
    public class ExpandStackBehavior : Behavior<StackLayout>
    {
        uint duration = 400;
        protected override void OnAttachedTo(StackLayout bindable)
        {
            base.OnAttachedTo(bindable);
            if (bindable.Height < 0 || bindable.Children.Count < 2)
                return;
            // For example, a height of 300 with a second child 100 high gives a range of 200 to
            // 300.
            double minheight = bindable.Height - bindable.Children[1].Height;
            var expandAnimation = new Animation(
                  x => bindable.HeightRequest = x,
                  minheight,
                  bindable.Height);
            expandAnimation.Commit(bindable, "Expand", length: duration);
        }
        protected override void OnDetachingFrom(StackLayout bindable)
        {
            base.OnDetachingFrom(bindable);
            if (bindable.Height < 0 || bindable.Children.Count < 2)
                return;
            double minheight = bindable.Height - bindable.Children[1].Height;
            base.OnAttachedTo(bindable);
            var expandAnimation = new Animation(
                  x => bindable.HeightRequest = x,
                  bindable.Height,
                  minheight);
            expandAnimation.Commit(bindable, "Expand", length: duration);
        }
    }
}
