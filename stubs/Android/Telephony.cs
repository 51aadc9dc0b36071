// Stand-in for Android.Telephony and the SMS content provider: SIMs from the phone's settings, SMS through the SMS network at the bank server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Headless;

namespace Android.Telephony
{
    public enum SimState { Unknown = 0, Absent = 1, PinRequired = 2, PukRequired = 3, NetworkLocked = 4, Ready = 5 }

    /// <summary>The phone's SIM slots: slot 0 holds PRINERO_PHONE_NUMBER (absent when "none"), slot 1 PRINERO_PHONE_SIM2 (absent unless set).</summary>
    internal static class Sims
    {
        public static string Number(int slot)
        {
            var n = slot == 0 ? PhoneSettings.PhoneNumber : PhoneSettings.Sim2Number;
            return string.IsNullOrEmpty(n) || n.Equals("none", StringComparison.OrdinalIgnoreCase) ? null : n;
        }
        public static IEnumerable<int> Slots => new[] { 0, 1 }.Where(s => Number(s) != null);
        public static string Imei(int slot) => slot == 0 ? PhoneSettings.Imei : Luhn(PhoneSettings.Imei.Substring(0, 8) + ((long.Parse(PhoneSettings.Imei.Substring(8, 6)) + 1) % 1000000).ToString("D6"));
        static string Luhn(string s14)
        {
            int sum = 0;
            for (int i = 0; i < s14.Length; i++) { int d = s14[i] - '0'; if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; } sum += d; }
            return s14 + ((10 - sum % 10) % 10);
        }
        public static string Digits(int slot) { var n = new string((Number(slot) ?? "").Where(char.IsDigit).ToArray()); return n.Length >= 10 ? n.Substring(n.Length - 10) : n.PadLeft(10, '0'); }
        public static string IccId(int slot) => "8991" + "10" + Digits(slot) + (slot + 1).ToString("D3") + "F";
        public static string Imsi(int slot) => "40445" + Digits(slot);
        public static string Carrier(int slot) => slot == 0 ? "Airtel" : "Jio";
    }

    [Register("android/telephony/TelephonyManager", DoNotGenerateAcw = true)]
    public class TelephonyManager : Java.Lang.Object
    {
        readonly int _slot;
        internal TelephonyManager(int slot = 0) { _slot = slot; }
        /// <summary>Device identifiers as Android 10+ hands them to a non-privileged app: SecurityException when the app targets SDK 29+, null below.</summary>
        static string Identifier(string what, Func<string> value)
        {
            if (PhoneSettings.AndroidVersion < 29) return value();
            if (ActivityThread.TargetSdkVersion < 29) return null;
            throw new Java.Lang.SecurityException(what + ": The user 10234 does not meet the requirements to access device identifiers.");
        }
        public string DeviceId => Identifier("getDeviceId", () => Sims.Imei(_slot));
        public string GetDeviceId(int slotIndex) => Identifier("getDeviceId", () => Sims.Imei(slotIndex));
        public string Imei => Identifier("getImei", () => Sims.Imei(_slot));
        public string GetImei(int slotIndex) => Identifier("getImei", () => Sims.Imei(slotIndex));
        public string Line1Number => Sims.Number(_slot);
        public string SubscriberId => Identifier("getSubscriberId", () => Sims.Number(_slot) == null ? null : Sims.Imsi(_slot));
        public string SimSerialNumber => Identifier("getSimSerialNumber", () => Sims.Number(_slot) == null ? null : Sims.IccId(_slot));
        public SimState SimState => GetSimState(_slot);
        public SimState GetSimState(int slotIndex) => Sims.Number(slotIndex) == null ? SimState.Absent : SimState.Ready;
        public int PhoneCount => 2;
        public string SimOperatorName => Sims.Number(_slot) == null ? "" : Sims.Carrier(_slot);
        public string NetworkOperatorName => SimOperatorName;
        public string SimCountryIso => "in";
        public TelephonyManager CreateForSubscriptionId(int subId) => new TelephonyManager(subId - 1);
    }

    [Register("android/telephony/SubscriptionInfo", DoNotGenerateAcw = true)]
    public class SubscriptionInfo : Java.Lang.Object
    {
        internal SubscriptionInfo(int slot) { SimSlotIndex = slot; }
        public int SubscriptionId => SimSlotIndex + 1;
        public int SimSlotIndex { get; }
        public string IccId => Sims.IccId(SimSlotIndex);
        public string Number => Sims.Number(SimSlotIndex);
        public string CarrierName => Sims.Carrier(SimSlotIndex);
        public string DisplayName => Sims.Carrier(SimSlotIndex);
        public string CountryIso => "in";
        public int Mcc => 404;
        public int Mnc => 45;
    }

    [Register("android/telephony/SubscriptionManager", DoNotGenerateAcw = true)]
    public class SubscriptionManager : Java.Lang.Object
    {
        SubscriptionManager() { }
        public static SubscriptionManager From(Context context) => new SubscriptionManager();
        public IList<SubscriptionInfo> ActiveSubscriptionInfoList => Sims.Slots.Select(s => new SubscriptionInfo(s)).ToList();
        public int ActiveSubscriptionInfoCount => Sims.Slots.Count();
        public int ActiveSubscriptionInfoCountMax => 2;
        public SubscriptionInfo GetActiveSubscriptionInfoForSimSlotIndex(int slot) => Sims.Number(slot) == null ? null : new SubscriptionInfo(slot);
        public static int DefaultSmsSubscriptionId => Sims.Slots.Select(s => s + 1).DefaultIfEmpty(-1).First();
        public static int DefaultSubscriptionId => DefaultSmsSubscriptionId;
    }

    /// <summary>Placeholder: the app imports its static members without using one.</summary>
    [Register("android/telephony/CarrierConfigManager", DoNotGenerateAcw = true)]
    public class CarrierConfigManager : Java.Lang.Object { CarrierConfigManager() { } }

    /// <summary>Sends SMS through the SMS network (POST PhoneSettings.ServerUrl + "sms/send"), then reports sentIntent and deliveryIntent with
    /// the result code (Ok, or an SmsManager error code) as broadcasts. Sent messages land in content://sms/sent.</summary>
    [Register("android/telephony/SmsManager", DoNotGenerateAcw = true)]
    public class SmsManager : Java.Lang.Object
    {
        public const int ResultErrorGenericFailure = 1, ResultErrorRadioOff = 2, ResultErrorNullPdu = 3, ResultErrorNoService = 4;
        static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly int _subscriptionId;
        SmsManager(int subscriptionId) { _subscriptionId = subscriptionId; }
        public static SmsManager Default => new SmsManager(SubscriptionManager.DefaultSmsSubscriptionId);
        public static SmsManager GetSmsManagerForSubscriptionId(int subscriptionId) => new SmsManager(subscriptionId);
        public int SubscriptionId => _subscriptionId;

        public IList<string> DivideMessage(string text)
        {
            var parts = new List<string>();
            for (int i = 0; i < text.Length; i += 153) parts.Add(text.Substring(i, Math.Min(153, text.Length - i)));
            if (parts.Count == 0) parts.Add("");
            return parts;
        }

        public void SendTextMessage(string destinationAddress, string scAddress, string text, PendingIntent sentIntent, PendingIntent deliveryIntent)
        {
            if (string.IsNullOrEmpty(destinationAddress)) throw new Java.Lang.IllegalArgumentException("Invalid destinationAddress");
            if (string.IsNullOrEmpty(text)) throw new Java.Lang.IllegalArgumentException("Invalid message body");
            Send(destinationAddress, text, new[] { sentIntent }, new[] { deliveryIntent });
        }

        public void SendMultipartTextMessage(string destinationAddress, string scAddress, IList<string> parts, IList<PendingIntent> sentIntents, IList<PendingIntent> deliveryIntents)
        {
            if (string.IsNullOrEmpty(destinationAddress)) throw new Java.Lang.IllegalArgumentException("Invalid destinationAddress");
            if (parts == null || parts.Count < 1) throw new Java.Lang.IllegalArgumentException("Invalid message body");
            Send(destinationAddress, string.Concat(parts), sentIntents?.ToArray() ?? new PendingIntent[0], deliveryIntents?.ToArray() ?? new PendingIntent[0]);
        }

        void Send(string to, string text, PendingIntent[] sent, PendingIntent[] delivered)
        {
            var from = Sims.Number(_subscriptionId - 1);
            Task.Run(async () =>
            {
                int code = (int)Result.Ok;
                if (Android.Provider.Settings.Global.GetInt(null, Android.Provider.Settings.Global.AirplaneModeOn) != 0) code = ResultErrorRadioOff;
                else if (from == null) code = ResultErrorNoService;
                else
                {
                    try
                    {
                        var body = JsonConvert.SerializeObject(new { From = from, To = to, Text = text });
                        var resp = await Http.PostAsync(PhoneSettings.ServerUrl + "sms/send", new StringContent(body, Encoding.UTF8, "application/json"));
                        if (!resp.IsSuccessStatusCode) code = ResultErrorGenericFailure;
                    }
                    catch (Exception) { code = ResultErrorGenericFailure; }
                }
                if (code == (int)Result.Ok) SmsStore.AddSent(to, text);
                foreach (var p in sent) p?.Send(code);
                if (code == (int)Result.Ok) foreach (var p in delivered) p?.Send(code);
            });
        }
    }

    /// <summary>content://sms: the sent box is kept in &lt;data&gt;/telephony/sms-sent.json; the inbox is the SMS network's inbox for SIM 1.</summary>
    internal static class SmsStore
    {
        static readonly object _lock = new object();
        static string SentFile => Path.Combine(PhoneSettings.DataFolder, "telephony", "sms-sent.json");
        static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static void AddSent(string to, string body)
        {
            lock (_lock)
            {
                var list = Sent();
                list.Insert(0, new JObject { ["_id"] = list.Count + 1, ["address"] = to, ["body"] = body, ["date"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["type"] = 2 });
                Directory.CreateDirectory(Path.GetDirectoryName(SentFile));
                File.WriteAllText(SentFile, list.ToString());
            }
        }

        static JArray Sent() { lock (_lock) return File.Exists(SentFile) ? JArray.Parse(File.ReadAllText(SentFile)) : new JArray(); }

        static JArray Inbox()
        {
            var number = Sims.Number(0);
            if (number == null) return new JArray();
            var body = JsonConvert.SerializeObject(new { Number = number });
            var text = Task.Run(async () =>
            {
                var resp = await Http.PostAsync(PhoneSettings.ServerUrl + "sms/inbox", new StringContent(body, Encoding.UTF8, "application/json"));
                return await resp.Content.ReadAsStringAsync();
            }).GetAwaiter().GetResult();
            var rows = new JArray(); int id = 0;
            foreach (var m in (JArray)JObject.Parse(text)["Messages"] ?? new JArray())
            {
                var time = (string)m["Time"];
                var date = DateTimeOffset.TryParse(time, out var t) ? t.ToUnixTimeMilliseconds() : long.TryParse(time, out var ms) ? ms : 0;
                rows.Add(new JObject { ["_id"] = ++id, ["address"] = m["From"], ["body"] = m["Text"], ["date"] = date, ["type"] = 1 });
            }
            return new JArray(rows.OrderByDescending(r => (long)r["date"]));
        }

        public static ICursor Query(Android.Net.Uri uri, string[] projection)
        {
            var s = uri.ToString().TrimEnd('/');
            JArray rows = s == "content://sms/sent" ? Sent() : s == "content://sms/inbox" ? Inbox() : s == "content://sms" ? new JArray(Inbox().Concat(Sent())) : null;
            if (rows == null) return null;
            var columns = projection ?? new[] { "_id", "address", "body", "date", "type" };
            var cursor = new MatrixCursor(columns);
            foreach (var r in rows) cursor.AddRow(columns.Select(c => (object)((Newtonsoft.Json.Linq.JValue)r[c])?.Value).ToArray());
            return cursor;
        }
    }
}
