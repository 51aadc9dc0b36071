/*
 * Creates a folder named by Directory_Name on external storage and then builds a handle for the
 * log file inside it. The constructor runs the folder step first, so Directory is set before
 * FinLogFile reads it. Both methods swallow every exception, so failures leave the fields unset
 * without any signal to the caller.
 */
using System;
using Java.IO;
using Android.OS;
using PrineRo.Droid.DependencyService;
using PrineRo.Helpers;
using Java.Lang;
namespace PrineRo.Droid.Utilities
{
    public class PrineRoFileHandling
    {
        private Java.IO.File file;
        private Java.IO.File Directory;
        private string Directory_Name = "Pellaren";
        private string File_Name = "PrineRoLogFile.txt";

        public PrineRoFileHandling()
        {
            FinDirectory_creation();
        }

        protected void FinDirectory_creation()
        {
            try
            {
                var state = Android.OS.Environment.ExternalStorageState;
                // When storage is not mounted, Directory stays null.
                if (Android.OS.Environment.MediaMounted == state)
                {
                    Directory = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/" + Directory_Name + "/");
                    if (!Directory.Exists())
                    {
                        Directory.Mkdir();
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        public void FinLogFile()
        {
            try
            {
                // If Directory is null, this throws and the catch leaves file unset.
                if (Directory.Exists())
                {
                    file = new Java.IO.File(Directory, File_Name);
                    file.Exists();
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
