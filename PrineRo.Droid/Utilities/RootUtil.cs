/*
 * Reports the device as rooted when any of three checks succeeds: build tags contain "test-keys",
 * an su binary or Superuser app exists at a known path, or running which for su prints output.
 */
using System;
using Java.IO;
using Android.OS;
using PrineRo.Droid.DependencyService;
using PrineRo.Helpers;
using Java.Lang;
namespace PrineRo.Droid.Utilities
{
    public class RootUtil
    {
        public static bool isDeviceRooted()
        {
            // The || short-circuits, so the later file and process checks run only when earlier
            // ones return false.
            return checkRootMethod1() || checkRootMethod2() || checkRootMethod3();
        }

        private static bool checkRootMethod1()
        {
            string buildTags = Build.Tags;
            // Null tags yield false rather than throwing.
            return buildTags != null && buildTags.Contains("test-keys");
        }

        private static bool checkRootMethod2()
        {
            string[] paths = {"/system/app/Superuser.apk", "/sbin/su", "/system/bin/su",
                              "/system/xbin/su", "/data/local/xbin/su", "/data/local/bin/su",
                              "/system/sd/xbin/su", "/system/bin/failsafe/su", "/data/local/su","/su/bin/su"};
            foreach (string path in paths)
            {
                // Returns on the first path found; if all ten are missing the result is false.
                if (new Java.IO.File(path).Exists()) return true;
            }
            return false;
        }

        private static bool checkRootMethod3()
        {
            Java.Lang.Process process = null;
            try
            {
                // Exec throws when the which binary is absent at that path, and the catch then
                // returns false.
                process = Java.Lang.Runtime.GetRuntime().Exec(new string[] { "/system/xbin/which", "su" });
                BufferedReader inp = new BufferedReader(new InputStreamReader(process.InputStream));
                // Any first line of output counts as found; empty output makes ReadLine return
                // null.
                if (inp.ReadLine() != null)
                    return true;
                return false;
            }
            catch (System.Exception e)
            {
                e.ToString();
                return false;
            }
            finally
            {
                // Runs on every exit, including after the early returns, so the child process is
                // always destroyed.
                if (process != null)
                    process.Destroy();
            }
        }
    }
}
