using Android.Content;
using Android.Views.InputMethods;
using PrineRo.Interface;
using Plugin.CurrentActivity;

namespace PrineRo.Droid.DependencyService
{
    // Hides the soft keyboard of the focused view.
    public class KeyboardHide : IKeyboardHide
    {
        public void HideKeyboard()
        {
            var activity = CrossCurrentActivity.Current.Activity;
            var token = activity?.CurrentFocus?.WindowToken;
            if (token != null)
                ((InputMethodManager)activity.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(token, HideSoftInputFlags.None);
        }
    }
}
