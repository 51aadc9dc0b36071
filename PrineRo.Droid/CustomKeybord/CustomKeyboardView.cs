/*
 * A keyboard view with key previews turned off, which can be revealed by an animation and becomes
 * visible only once that animation finishes.
 */
using Android.Content;
using Android.InputMethodServices;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using System;

namespace PrineRo.Droid.CustomKeybord
{
    public class CustomKeyboardView : KeyboardView
    {

        public CustomKeyboardView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            PreviewEnabled = false;

        }
        public void ShowWithAnimation(Animation animation)
        {
            animation.AnimationEnd += (sender, e) => {
                Console.WriteLine("Set visibility!");
                Visibility = ViewStates.Visible;
            };
            // Visibility is set in the AnimationEnd handler, so the view keeps its previous state
            // while the animation runs.
            Animation = animation;
        }
    }
}
