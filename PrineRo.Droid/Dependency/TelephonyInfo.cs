using System;
using Android.Content;
using Android.Telephony;

namespace PrineRo.Droid.Dependency
{
    // Dual-SIM facts of the phone: IMEI and ready state per SIM slot.
    public class TelephonyInfo
    {
        static TelephonyInfo telephonyInfo;
        string imeiSIM1, imeiSIM2;
        bool isSIM1Ready, isSIM2Ready;

        TelephonyInfo() { }

        public static TelephonyInfo getInstance(Context context)
        {
            if (telephonyInfo == null)
            {
                var telephonyManager = (TelephonyManager)context.GetSystemService(Context.TelephonyService);
                telephonyInfo = new TelephonyInfo
                {
                    imeiSIM1 = Imei(telephonyManager, 0),
                    imeiSIM2 = Imei(telephonyManager, 1),
                    isSIM1Ready = telephonyManager.GetSimState(0) == SimState.Ready,
                    isSIM2Ready = telephonyManager.PhoneCount > 1 && telephonyManager.GetSimState(1) == SimState.Ready
                };
            }
            return telephonyInfo;
        }

        static string Imei(TelephonyManager telephonyManager, int slot)
        {
            try { return telephonyManager.GetImei(slot); }
            catch (Exception) { return null; } // not readable by apps from Android 10
        }

        public static string getImeiSIM1() => telephonyInfo?.imeiSIM1;
        public static string getImeiSIM2() => telephonyInfo?.imeiSIM2;
        public static bool checkisSIM1Ready() => telephonyInfo != null && telephonyInfo.isSIM1Ready;
        public static bool checkisSIM2Ready() => telephonyInfo != null && telephonyInfo.isSIM2Ready;
        public static bool isDualActiveSIMS() => checkisSIM1Ready() && checkisSIM2Ready();
    }
}
