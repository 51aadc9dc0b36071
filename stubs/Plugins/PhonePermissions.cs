// Stand-in for Android runtime permissions behind Plugin.Permissions and Xamarin.Essentials.Permissions: asked of the phone's user, granted ones kept where the Android stand-in keeps them (ActivityThread, <phone data>/permissions.json).
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Xamarin.Forms.Headless;

namespace Plugins.Headless
{
    public static class PhonePermissions
    {
        public static bool IsGranted(params string[] androidPermissions) => androidPermissions.All(p => ActivityThread.CheckPermission(p) == Permission.Granted);

        public static void Grant(params string[] androidPermissions) { foreach (var p in androidPermissions) ActivityThread.Grant(p, true); }

        /// <summary>Shows the system dialog ("permission", group, question, [Allow, Deny]) unless already granted; true when granted.</summary>
        public static async Task<bool> RequestAsync(string group, string question, params string[] androidPermissions)
        {
            if (IsGranted(androidPermissions)) return true;
            var d = Phone.ShowDialog("permission", group, "Allow PrineRo to " + question + "?", new[] { "Allow", "Deny" });
            var allowed = await d.Result.ConfigureAwait(false) == "Allow";
            if (allowed) Grant(androidPermissions);
            return allowed;
        }

        public static readonly string[] PhoneCalls = { "android.permission.READ_PHONE_STATE", "android.permission.CALL_PHONE" };
        public static readonly string[] Sms = { "android.permission.SEND_SMS", "android.permission.RECEIVE_SMS", "android.permission.READ_SMS" };
        public static readonly string[] StorageRead = { "android.permission.READ_EXTERNAL_STORAGE" };
        public static readonly string[] StorageWrite = { "android.permission.WRITE_EXTERNAL_STORAGE" };
        public static readonly string[] Camera = { "android.permission.CAMERA" };
        public static readonly string[] Location = { "android.permission.ACCESS_FINE_LOCATION", "android.permission.ACCESS_COARSE_LOCATION" };

        public const string PhoneQuestion = "make and manage phone calls", SmsQuestion = "send and view SMS messages",
            StorageQuestion = "access photos, media and files on your device", CameraQuestion = "take pictures and record video",
            LocationQuestion = "access this device's location";
    }
}
