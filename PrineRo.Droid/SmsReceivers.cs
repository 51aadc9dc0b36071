using Android.App;
using Android.Content;
using Android.Widget;
using PrineRo.ObvaTro;

namespace PrineRo.Droid
{
    // Sent report of the device-binding SMS (PendingIntent "SMS_SENT" of SmsManager.SendTextMessage).
    public class SMSSentReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (ResultCode != Result.Ok)
                Toast.MakeText(context, "SMS not sent", ToastLength.Short).Show();
        }
    }

    // Delivery report of the device-binding SMS: the registration pages wait for FinUPIData.smsDeliverd.
    public class SMSDeliveredReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            FinUPIData.smsDeliverd = ResultCode == Result.Ok;
        }
    }
}
