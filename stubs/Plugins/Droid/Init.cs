// Stand-in for the Android-side entry points of the plugins (UserDialogs.Init, Popup.Init, CrossCurrentActivity, Essentials Platform, Plugin.Permissions result hook).
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Plugin.CurrentActivity;

namespace Acr.UserDialogs
{
    public static partial class UserDialogs
    {
        public static void Init(Activity activity) => CrossCurrentActivity.Current.Activity = activity ?? CrossCurrentActivity.Current.Activity;
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context) { }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new Impl();
        sealed class Impl : ICurrentActivity
        {
            public Activity Activity { get; set; }
            public void Init(Activity activity, Bundle bundle) => Activity = activity;
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity => CrossCurrentActivity.Current.Activity;
        public static void Init(Activity activity, Bundle bundle) => CrossCurrentActivity.Current.Activity = activity;
        /// <summary>Permission requests are answered through the phone's dialogs directly, so there is nothing to complete here.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }
}

namespace Plugin.Permissions
{
    public partial class PermissionsImplementation
    {
        /// <summary>Permission requests are answered through the phone's dialogs directly, so there is nothing to complete here.</summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }
}
