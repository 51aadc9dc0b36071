using Android.Content;
using PrineRo.Interface;

namespace PrineRo.Droid.DependencyService
{
    // Opens the app's page in the app store (market:// link), as the server asks when the app must be updated.
    public class PlayStore : IPlayStore
    {
        public void NavigateToPlayStore()
        {
            var context = Android.App.Application.Context;
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + context.PackageName));
            intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }
    }
}
