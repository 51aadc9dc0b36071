// Stand-in for RootBeer (Com.Scottyab.Rootbeer.RootBeer): its checks run against the phone: test-keys build tags, su/magisk binaries in the phone's file system, root apps among installed packages.
using System.Linq;
using Android.Content;
using Android.Content.PM;

namespace Com.Scottyab.Rootbeer
{
    public class RootBeer : Java.Lang.Object
    {
        static readonly string[] Paths = { "/data/local/", "/data/local/bin/", "/data/local/xbin/", "/sbin/", "/su/bin/", "/system/bin/", "/system/bin/.ext/",
            "/system/bin/failsafe/", "/system/sd/xbin/", "/system/usr/we-need-root/", "/system/xbin/", "/cache/", "/data/", "/dev/" };
        static readonly string[] RootApps = { "com.noshufou.android.su", "com.noshufou.android.su.elite", "eu.chainfire.supersu", "com.koushikdutta.superuser",
            "com.thirdparty.superuser", "com.yellowes.su", "com.topjohnwu.magisk", "com.kingroot.kinguser", "com.kingo.root", "com.smedialink.oneclickroot",
            "com.zhiqupk.root.global", "com.alephzain.framaroot" };
        static readonly string[] DangerousApps = { "com.koushikdutta.rommanager", "com.koushikdutta.rommanager.license", "com.dimonvideo.luckypatcher",
            "com.chelpus.lackypatch", "com.ramdroid.appquarantine", "com.ramdroid.appquarantinepro", "com.android.vending.billing.InAppBillingService.COIN",
            "com.chelpus.luckypatcher" };

        readonly Context _context;
        public RootBeer(Context context) { _context = context; }

        bool DetectTestKeys() => Android.OS.Build.Tags?.Contains("test-keys") == true;
        bool CheckForBinary(string name) => Paths.Any(p => new Java.IO.File(p + name).Exists());
        bool CheckForSuBinary() => CheckForBinary("su");
        bool CheckForMagiskBinary() => CheckForBinary("magisk");

        bool Installed(string[] packages) => packages.Any(p =>
        {
            try { _context.PackageManager.GetPackageInfo(p, 0); return true; }
            catch (PackageManager.NameNotFoundException) { return false; }
        });
        bool DetectRootManagementApps() => Installed(RootApps);
        bool DetectPotentiallyDangerousApps() => Installed(DangerousApps);

        public bool IsRootedWithoutBusyBoxCheck => DetectRootManagementApps() || DetectPotentiallyDangerousApps() || CheckForSuBinary() || DetectTestKeys() || CheckForMagiskBinary();
    }
}
