// Stand-in for Xamarin.Essentials DeviceInfo: a physical Android phone whose version follows PhoneSettings.AndroidVersion (SDK level).
using System;
using Xamarin.Forms.Headless;

namespace Xamarin.Essentials
{
    public enum DeviceType { Unknown, Physical, Virtual }

    public static class DeviceInfo
    {
        public static DeviceType DeviceType => DeviceType.Physical;
        public static string VersionString => Version.Minor == 0 && Version.Major >= 10 ? Version.Major.ToString() : Version.ToString(2);
        public static Version Version
        {
            get
            {
                var sdk = PhoneSettings.AndroidVersion;
                if (sdk >= 33) return new Version(sdk - 20, 0);          // 33 -> 13, 35 -> 15
                if (sdk == 32) return new Version(12, 1);
                if (sdk >= 29) return new Version(sdk - 19, 0);          // 29 -> 10, 31 -> 12
                switch (sdk)
                {
                    case 28: return new Version(9, 0);
                    case 27: return new Version(8, 1);
                    case 26: return new Version(8, 0);
                    case 25: return new Version(7, 1);
                    case 24: return new Version(7, 0);
                    case 23: return new Version(6, 0);
                    case 22: return new Version(5, 1);
                    default: return new Version(5, 0);
                }
            }
        }
    }
}
