/*
 * Implements the shared ITelePhoney service on Android: listing SIMs as DeviceInfo entries,
 * sending SMS through a chosen SIM or the default one, and answering whether one or two SIMs
 * exist. SimCollecInfo sets the static SimCardCount, which starts at 99 as a not-yet-counted
 * marker, and CheckIsDual and CheckSimExists call it first while the marker is still there. On SDK
 * levels above 21 SIM data comes from SubscriptionManager; below that, entries are built from
 * TelephonyInfo slot readiness. Both Task-returning methods complete their TaskCompletionSource
 * before returning, so callers get finished tasks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using PrineRo.Interface;
using PrineRo.Model;

namespace PrineRo.Droid.Dependency
{
    public class TelePhonyUtils : ITelePhoney
    {
        public TelePhonyUtils() { }

        /// <summary>
        /// Replaced on every SendSMS call.
        /// </summary>
        private TaskCompletionSource<bool> SMSSendtaskCompletionSource;
        /// <summary>
        /// Static, so each SimCollecInfo call replaces the source seen by every instance.
        /// </summary>
        public static TaskCompletionSource<List<DeviceInfo>> SIMDescription { get; set; }
        /// <summary>
        /// 99 means not yet counted; any real count is 0, 1 or 2 on the older path, or the
        /// subscription count on the newer one.
        /// </summary>
        public static int SimCardCount = 99;

        /// <summary>
        /// Static flag guarding the single-slot send path for SDK levels up to 21.
        /// </summary>
        static bool check = false;

        public Task<List<DeviceInfo>> SimCollecInfo()
        {
            SIMDescription = new TaskCompletionSource<List<DeviceInfo>>();
            var sims = new List<DeviceInfo>();
            // Build.VERSION.Sdk is a string, so it is parsed first; above 21 means API 22 or
            // later, where SubscriptionManager lists active subscriptions.
            if (Convert.ToInt32(Build.VERSION.Sdk) > 21)
            {
                TelephonyInfo telpHonyInfo = TelephonyInfo.getInstance(Xamarin.Forms.Forms.Context);

                IList<SubscriptionInfo> subscription;
                SubscriptionManager localSubscriptionManager = SubscriptionManager.From(Xamarin.Forms.Forms.Context);
                // A null list is replaced by an empty one, so SimCardCount becomes 0 instead of
                // failing on Count.
                subscription = localSubscriptionManager.ActiveSubscriptionInfoList ?? new List<SubscriptionInfo>();
                SimCardCount = subscription.Count;

                if (subscription.Count > 0)
                {
                    for (int i = 0; i < subscription.Count; i++)
                    {
                        // For carrier "X" at position 0 the name is "X  SIM 1" with two spaces;
                        // the IMEI is looked up by list position, not by SimSlotIndex.
                        sims.Add(new DeviceInfo
                        {
                            displayName = subscription[i].CarrierName + "  SIM " + (i + 1).ToString(),
                            Iccid = subscription[i].IccId,
                            slodid = subscription[i].SimSlotIndex,
                            subscriptionid = subscription[i].SubscriptionId,
                            mobileno = subscription[i].Number,
                            imei = getImei(i),
                        }); ;
                    }
                }
            }
            else
            {
                TelephonyInfo telpHonyInfo = TelephonyInfo.getInstance(Xamarin.Forms.Forms.Context);
                TelephonyManager telephonyManager = (TelephonyManager)Xamarin.Forms.Forms.Context.GetSystemService(Context.TelephonyService);
                // Reset to 0 so a device with neither slot ready reports 0 rather than keeping 99.
                SimCardCount = 0;


                if (TelephonyInfo.checkisSIM1Ready() && TelephonyInfo.checkisSIM2Ready())
                {
                    SimCardCount = 2;
                    // Slot data is built by hand: Iccid is the slot number as text ("0"), and SIM
                    // 2 reuses the SubscriberId plus 1 and Line1Number with "1" appended, e.g.
                    // "555" becomes "5551".
                    sims.Add(new DeviceInfo
                    {
                        displayName = "Send with Sim 1",
                        Iccid = String.Empty + 0,
                        slodid = 0,
                        subscriptionid = Convert.ToInt64(telephonyManager.SubscriberId),
                        mobileno = telephonyManager.Line1Number,
                        imei = getImei(0)
                    });
                    sims.Add(new DeviceInfo
                    {
                        displayName = "Send with Sim 2",
                        Iccid = String.Empty + 1,
                        slodid = 1,
                        subscriptionid = Convert.ToInt64(telephonyManager.SubscriberId) + 1,
                        mobileno = telephonyManager.Line1Number + 1.ToString(),
                        imei = getImei(1)
                    });
                }
                else if (TelephonyInfo.checkisSIM1Ready())
                {
                    SimCardCount = 1;
                    sims.Add(new DeviceInfo
                    {
                        displayName = "Send with Sim 1",
                        Iccid = String.Empty + 0,
                        slodid = 0,
                        subscriptionid = Convert.ToInt64(telephonyManager.SubscriberId),
                        mobileno = telephonyManager.Line1Number,
                        imei = getImei(0)
                    });
                }
                else if (TelephonyInfo.checkisSIM2Ready())
                {

                    SimCardCount = 1;
                    sims.Add(new DeviceInfo
                    {
                        displayName = "Send with Sim 2",
                        Iccid = String.Empty + 1,
                        slodid = 1,
                        subscriptionid = Convert.ToInt64(telephonyManager.SubscriberId)+1,
                        mobileno = telephonyManager.Line1Number+1.ToString(),
                        imei = getImei(1)
                    });
                }
            }
            // The result is set synchronously, so the returned Task is already complete.
            SIMDescription.SetResult(sims);
            return SIMDescription.Task;

        }

        /// <summary>
        /// CarrierDisplayName carries a subscription id on API 22 and later, and a numeric slot
        /// index on older versions.
        /// </summary>
        public Task<bool> SendSMS(string CarrierDisplayName, string phoneNumber, string text)
        {
            SMSSendtaskCompletionSource = new TaskCompletionSource<bool>();
            TelephonyInfo telpHonyInfo = TelephonyInfo.getInstance(Xamarin.Forms.Forms.Context);


            // The per-SIM path needs both TelephonyInfo reporting two active SIMs and
            // ObvaTro.FinUPIData.IsDual; otherwise the default SmsManager sends.
            if (TelephonyInfo.isDualActiveSIMS() && ObvaTro.FinUPIData.IsDual)
            {
                if (Convert.ToInt32(Build.VERSION.Sdk) > 21)
                {
                    IList<SubscriptionInfo> subscription;
                    SubscriptionManager localSubscriptionManager = SubscriptionManager.From(Xamarin.Forms.Forms.Context);
                    subscription = localSubscriptionManager.ActiveSubscriptionInfoList;
                    for (int i = 0; i < subscription.Count; i++)
                    {
                        var subscriptionInfo = subscription[i];
                        // Only the passed value is trimmed, so id 3 matches "3 " as well as "3".
                        if (subscriptionInfo.SubscriptionId.ToString() == CarrierDisplayName.Trim())
                        {
                            string mobileno = subscriptionInfo.Number;
                            // Both intents broadcast the "SMS_SENT" and "SMS_DELIVERED" actions
                            // with request code 0.
                            PendingIntent sentIntent = PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, 0, new Intent("SMS_SENT"), PendingIntentFlags.Mutable);
                            PendingIntent deliveryIntent = PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, 0, new Intent("SMS_DELIVERED"), PendingIntentFlags.Mutable);
                            var smsManager = SmsManager.GetSmsManagerForSubscriptionId(subscriptionInfo.SubscriptionId);
                            smsManager.SendTextMessage(phoneNumber, null, text, sentIntent, deliveryIntent);

                            // True means the message was handed to the SmsManager, not that it was
                            // sent or delivered.
                            SMSSendtaskCompletionSource.SetResult(true);
                            break;
                        }
                    }
                    // TrySetResult does nothing once the result is true, so false is set only when
                    // no subscription id matched.
                    SMSSendtaskCompletionSource.TrySetResult(false);
                }
                else
                {
                    // The flag is true only while a send is under way on this path; a call that
                    // finds it set sends nothing.
                    if (!check)
                    {
                        check = true;
                        // Convert.ToInt16 throws FormatException for non-numeric text such as a
                        // carrier name.
                        int simSlot = Convert.ToInt16(CarrierDisplayName);
                        PendingIntent sentIntent = PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, 0, new Intent("SMS_SENT"), PendingIntentFlags.Mutable);
                        PendingIntent deliveryIntent = PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, 0, new Intent("SMS_DELIVERED"), PendingIntentFlags.Mutable);
                        SimUtil.sendSMS(Xamarin.Forms.Forms.Context, simSlot, phoneNumber, null, text, sentIntent, deliveryIntent);
                        check = false;
                        SMSSendtaskCompletionSource.SetResult(true);
                    }
                }
            }
            else
            {
                PendingIntent sentIntent = PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, 0, new Intent("SMS_SENT"), PendingIntentFlags.Mutable);
                PendingIntent deliveryIntent = PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, 0, new Intent("SMS_DELIVERED"), PendingIntentFlags.Mutable);
                SmsManager defaultsmsManager = SmsManager.Default;
                defaultsmsManager.SendTextMessage(phoneNumber, null, text, sentIntent, deliveryIntent);
                SMSSendtaskCompletionSource.SetResult(true);
            }

            return SMSSendtaskCompletionSource.Task;
        }

        /// <summary>
        /// Index 0 maps to the first SIM; every other index, including negatives, maps to the
        /// second.
        /// </summary>
        public string getImei(int index)
        {

            if (index == 0)
                return TelephonyInfo.getImeiSIM1();
            else
                return TelephonyInfo.getImeiSIM2();

        }

        public string Get_SIM1()
        {
            return TelephonyInfo.getImeiSIM1();
        }

        public string Get_SIM2()
        {
            return TelephonyInfo.getImeiSIM2();
        }

        public bool CheckIsDual()
        {
            // SimCollecInfo sets SimCardCount before it returns, so the count is ready without
            // awaiting the task.
            if (SimCardCount == 99)
                SimCollecInfo();

            if (SimCardCount > 1)
                return true;
            else
                return false;
        }

        public bool CheckSimExists()
        {
            if (SimCardCount == 99)
                SimCollecInfo();
            // Any counted SIM, from one subscription or one ready slot, makes this true.
            if (SimCardCount > 0)
                return true;
            else
                return false;
        }
    }
}
