/*
 * Ends the running app. One method finishes the current activity and the activities below it in
 * its task, then kills the process; the other only kills the process.
 */
using Android.OS;
using PrineRo.Droid.Dependency;
using PrineRo.Interface;
using Xamarin.Forms;

namespace PrineRo.Droid.Dependency
{
    public class CloseApplication : ICloseApplication
    {
        public void closeApplication()
        {
            var _activity = (Android.App.Activity)Forms.Context;

            // Finishing the activities comes before the kill, because nothing runs in this process
            // after KillProcess on its own id.
            _activity.FinishAffinity();
            Process.KillProcess(Process.MyPid());
        }

        public void closeProcess()
        {
            Process.KillProcess(Process.MyPid());
        }
    }
}
