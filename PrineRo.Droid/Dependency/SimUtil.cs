using Android.App;
using Android.Content;
using Android.Telephony;

namespace PrineRo.Droid.Dependency
{
    // Sends an SMS from the SIM in a given slot (used on Android 5.0 and older).
    public static class SimUtil
    {
        public static bool sendSMS(Context ctx, int simID, string toNum, string centerNum, string smsText, PendingIntent sentIntent, PendingIntent deliveryIntent)
        {
            var subscriptions = SubscriptionManager.From(ctx).ActiveSubscriptionInfoList;
            if (subscriptions == null)
                return false;
            foreach (var subscription in subscriptions)
            {
                if (subscription.SimSlotIndex == simID)
                {
                    SmsManager.GetSmsManagerForSubscriptionId(subscription.SubscriptionId).SendTextMessage(toNum, centerNum, smsText, sentIntent, deliveryIntent);
                    return true;
                }
            }
            return false;
        }
    }
}
