/*
 * Runs device integrity checks on Android: emulator detection, four root heuristics combined with
 * a short-circuit OR, and a scan of this process's memory map for a library name. Emulator
 * detection and the memory-map scan report through MainActivity.showAlertDialogAndExitApp. The
 * root checks show a toast naming the first match and return true. Each root heuristic turns its
 * own errors into "not found", the map scan only logs its error, and emulator detection rethrows.
 */
using System;
using Android.OS;
using System.IO;
using Java.Security;
using Android.App;
using Android.Widget;
using PrineRo.Droid.Dependency;
using Android.Content;
using Android.Content.PM;
using Java.Net;
using Xamarin.Essentials;
using Android.Runtime;
using Java.Lang;
using Android.Hardware;
using System.Threading.Tasks;
using Javax.Net.Ssl;
using PrineRo.Views;
using System.Security.Cryptography;
using Java.Util.Concurrent;

namespace PrineRo.Droid.DependencyService
{
    public class SecurityChecksUtil
    {
        /// <summary>
        /// A MainActivity instance built with new in the constructor, not the running activity;
        /// DetectEvilLibrary shows its alert through it.
        /// </summary>
        MainActivity ob;
        public SecurityChecksUtil()
        {
            ob = new MainActivity();
        }
        /// <summary>
        /// Flags an emulator when the radio version is empty and the device type is not Physical,
        /// or when the type is Unknown or Virtual.
        /// </summary>
        public void emulatorDetection()
        {

            try
            {
                MainActivity MA = new MainActivity();
                if (string.IsNullOrEmpty(Build.RadioVersion) && Xamarin.Essentials.DeviceInfo.DeviceType != Xamarin.Essentials.DeviceType.Physical)
                {
                    MA.showAlertDialogAndExitApp("We have detected you are using an emulated device and cannot use this application.");
                }
                else if (Xamarin.Essentials.DeviceInfo.DeviceType == Xamarin.Essentials.DeviceType.Unknown || Xamarin.Essentials.DeviceInfo.DeviceType == Xamarin.Essentials.DeviceType.Virtual)
                {
                    // The message and exit handling are the same for both branches.
                    MA.showAlertDialogAndExitApp("We have detected you are using an emulated device and cannot use this application.");
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks run in order (build tags, su paths, "which su", installed packages), and the
        /// first one returning true skips the rest.
        /// </summary>
        public bool IsDeviceRooted()
        {
            return checkRootMethod1()||
                checkRootMethod2() ||
                checkRootMethod3() ||
                checkRootMethod4();
        }
        private bool checkRootMethod1()
        {

            string buildTags = Build.Tags;
            // A null tag string counts as not rooted.
            return buildTags != null && buildTags.Contains("test-keys");
        }

        private bool checkRootMethod2()
        {
            try
            {
                // Paths are tested in order, and the first one that exists is shown in a toast and
                // returns true. A Java error while checking files counts as not rooted.
                string[] paths = { "/system/bin/.ext/.su", "/system/usr/we-need-root/su-backup", "/system/xbin/mu", "/system/su", "/usr/bin/su", "/system/app/Superuser.apk", "/sbin/su", "/system/bin/su", "/system/xbin/su", "/data/local/xbin/su", "/data/local/bin/su", "/system/sd/xbin/su", "/system/bin/failsafe/su", "/data/local/su", "/su/bin/su", "/system/bin/sudo", "/system/bin/su", "/system/xbin/sudo", "/system/xbin/su", "/sbin/sudo", "/sbin/su", "/system/sbin/sudo", "/system/sbin/su", "/vendor/bin/sudo", "/vendor/bin/su", "/odm/bin/sudo", "/odm/bin/su", "/vendor/xbin/sudo", "/vendor/xbin/su" };
                foreach (string path in paths)
                {
                    if (new Java.IO.File(path).Exists())
                    {
                        Toast.MakeText(Application.Context, path, ToastLength.Short).Show();
                        return true;
                    }
                }
                return false;
            }
            catch (Java.Lang.Throwable)
            {
                return false;
            }
        }

        private bool checkRootMethod3()
        {
            Java.Lang.Process process = null;
            try
            {
                // Runs "which su"; any line of output means su was found on the path. A missing
                // which binary makes Exec throw, which gives false.
                process = Java.Lang.Runtime.GetRuntime().Exec(new string[] { "/system/xbin/which", "su" });
                Java.IO.BufferedReader input = new Java.IO.BufferedReader(new Java.IO.InputStreamReader(process.InputStream));
                // process.getInputStream() is the shell's STDOUT
                if (input.ReadLine() != null)
                {
                    return true;
                }
                return false;
            }
            catch (Throwable)
            {
                return false;
            }
            finally
            {
                // Ends the child process whether the check returned or threw.
                if (process != null) process.Destroy();

            }
        }

		private bool checkRootMethod4()
		{
            try
            {
                // Each package name is looked up in order, and the first one installed is shown in
                // a toast and returns true.
                string[] packages = { "com.noshufou.android.su",
                    "com.thirdparty.superuser",
                    "eu.chainfire.supersu",
                    "eu.chainfire.suhide",
                    "com.koushikdutta.superuser",
                    "com.zachspong.temprootremovejb",
                    "com.ramdroid.appquarantine",
                    "com.topjohnwu.magisk",
                    "com.kingouser.com",
                    "com.geohot.towelroot",
                    "com.noshufou.android.su.elite",
                    "com.yellowes.su",
                    "com.kingroot.kinguser",
                    "com.kingo.root",
                    "com.smedialink.oneclickroot",
                    "com.zhiqupk.root.global",
                    "com.alephzain.framaroot",
                    "com.devadvance.rootcloak",
                    "com.devadvance.rootcloakplus",
                    "de.robv.android.xposed.installer",
                    "com.saurik.substrate",
                    "com.amphoras.hidemyroot",
                    "com.amphoras.hidemyrootadfree",
                    "com.formyhm.hiderootPremium",
                    "com.formyhm.hideroot",
                    "com.dimonvideo.luckypatcher",
                    "com.chelpus.lackypatch",
                    "com.ramdroid.appquarantinepro",
                    "com.android.vending.billing.InAppBillingService.COIN",
                    "com.blackmartalpha",
                    "org.blackmart.market",
                    "com.android.vending.billing.InAppBillingService.LUCK",
                    "com.allinone.free", "com.repodroid.app",
                    "org.creeplays.hack", "com.baseappfull.fwd",
                    "com.zmapp", "com.dv.marketmod.installer",
                    "org.mobilism.android",
                    "com.android.wp.net.log",
                    "com.android.camera.update", "cc.madkite.freedom",
                    "com.chelpus.luckypatcher",
                    "com.solohsu.android.edxp.manager",
                    "org.meowcat.edxposed.manager", "com.xmodgame",
                    "com.cih.game_cih", "com.charles.lpoqasert",
                    "catch_.me_.if_.you_.can_",
                    "saftynet", "om.gmail.heagoo.apkeditor.pro",
                    "com.dp.logcatapp", "madkite.freedom",
                    "com.xposedmodules.app",
                    "com.koushikdutta.rommanager", "com.koushikdutta.rommanager.license",
                    "mobi.acpm.sslunpinning", "com.android.SSLTrustKiller",
                    "one.enix.smsforward" };

                bool result = false;
                foreach (string uri in packages)
                {
                    if (IsAppInstalled(uri))
                    {
                        Toast.MakeText(Application.Context, uri, ToastLength.Short).Show();
                        return true;
                    }
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the package manager knows the package; a missing package raises
        /// NameNotFoundException and gives false.
        /// </summary>
        private bool IsAppInstalled(string packageName)
        {
            try
            {
                Context ctx = Application.Context;
                // Only the lookup's success matters; the returned info is not read.
                PackageInfo pi = ctx.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Activities);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }


        }

        /// <summary>
        /// Because it is async void, callers cannot await it or see its exceptions, so errors are
        /// caught and logged here. It reads this process's memory-map file line by line and reacts
        /// to the first line containing the searched substring.
        /// </summary>
        public async void DetectEvilLibrary()
        {
            try
            {
                using (StreamReader reader = new StreamReader("/proc/self/maps"))
                {
                    string line;
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        // The match is case-sensitive and can hit anywhere in the line, including
                        // the mapped file's path.
                        if (line.Contains("frida"))
                        {

                            ob.showAlertDialogAndExitApp("Frida detected..!!");
                            // Inform user and kill the current process
                            await Task.Delay(3000);
                            // Runs after the alert is requested and a three-second delay, then
                            // ends the process with exit code 0.
                            System.Environment.Exit(0);
                            return;

                        }
                    }
                }
            }
			catch (System.Exception ex)
			{
				System.Console.WriteLine("Error: " + ex.Message);
			}
		}
    }
}
