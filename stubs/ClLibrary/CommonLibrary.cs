// Stand-in for the UPI common library jar (org.alberix.upi.security.services.*): CLServices, CLRemoteResultReceiver and the PIN screen, as Java-side replacements for the JNI routing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.OS;
using Java.Interop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Headless;

[assembly: JavaLibrary(typeof(ClLibrary.CommonLibrary))]

namespace ClLibrary
{
    /// <summary>Registers the library's Java classes (run by the Android stand-in when a Java class is first looked up).</summary>
    public static class CommonLibrary
    {
        public const string Services = "org/alberix/upi/security/services/CLServices";
        public const string RemoteResultReceiver = "org/alberix/upi/security/services/CLRemoteResultReceiver";
        public const string Notifier = "org/alberix/upi/security/services/ServiceConnectionStatusNotifier";

        public static void Register()
        {
            JavaSide.Register(Services, new CLServicesClass(), "java/lang/Object");
            JavaSide.Register(RemoteResultReceiver, new CLRemoteResultReceiverClass(), "java/lang/Object", "android/os/Parcelable");
            JavaSide.Register(Notifier, null);
        }
    }

    /// <summary>The library's own state in &lt;data&gt;/cl: challenges per device id and app registrations (token per device).</summary>
    static class ClState
    {
        static readonly object _lock = new object();
        static string Dir { get { var d = Path.Combine(PhoneSettings.DataFolder, "cl"); Directory.CreateDirectory(d); return d; } }
        public static JObject Read(string name) { lock (_lock) { var f = Path.Combine(Dir, name); return File.Exists(f) ? JObject.Parse(File.ReadAllText(f)) : new JObject(); } }
        public static void Write(string name, JObject o) { lock (_lock) File.WriteAllText(Path.Combine(Dir, name), o.ToString()); }
    }

    sealed class CLRemoteResultReceiver
    {
        public object Receiver;   // the app's android.os.ResultReceiver
        public void Send(int code, Bundle data) => JavaSide.Call(Receiver, "send", "(ILandroid/os/Bundle;)V", code, data);
    }

    sealed class CLRemoteResultReceiverClass : IJavaClass
    {
        public object Invoke(object self, string method, string signature, object[] args)
        {
            switch (method + signature)
            {
                case "<init>(Landroid/os/ResultReceiver;)V": return new CLRemoteResultReceiver { Receiver = args[0] };
                case "getResultReceiver()Landroid/os/ResultReceiver;": return ((CLRemoteResultReceiver)self).Receiver;
                case "send(ILandroid/os/Bundle;)V": ((CLRemoteResultReceiver)self).Send((int)args[0], (Bundle)args[1]); return null;
            }
            throw new Java.Lang.NoSuchMethodError(CommonLibrary.RemoteResultReceiver + "." + method + signature);
        }
    }

    sealed class CLServicesClass : IJavaClass
    {
        public object Invoke(object self, string method, string signature, object[] args)
        {
            var s = (CLService)self;
            string A(int i) => (string)args[i];
            switch (method + signature)
            {
                case "initService(Landroid/content/Context;Lorg/alberix/upi/security/services/ServiceConnectionStatusNotifier;)V":
                    CLService.Init(args[0], args[1]); return null;
                case "getChallenge(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;": return s.GetChallenge(A(0), A(1));
                case "registerApp(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z": return s.RegisterApp(A(0), A(1), A(2), A(3), A(4));
                case "getCredential(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lorg/alberix/upi/security/services/CLRemoteResultReceiver;)V":
                    s.GetCredential(A(0), A(1), A(2), A(3), A(4), A(5), A(6), A(7), (CLRemoteResultReceiver)args[8]); return null;
                case "isUpiLiteSupported()Z": return false;
                case "unbindService()V": s.Unbind(); return null;
            }
            throw new Java.Lang.NoSuchMethodError(CommonLibrary.Services + "." + method + signature);
        }
    }

    /// <summary>A bound CL service: challenge, app registration and credential capture (README, protocol decisions).</summary>
    sealed class CLService
    {
        object _notifier;

        /// <summary>initService: binds the library's service; serviceConnected reaches the notifier later, on the UI thread.</summary>
        public static void Init(object context, object notifier)
        {
            var service = new CLService { _notifier = notifier };
            JavaSide.NewObject(CommonLibrary.Services, service);
            UiThread.Current.Post(_ => JavaSide.Call(notifier, "serviceConnected", "(Lorg/alberix/upi/security/services/CLServices;)V", service), null);
        }

        public void Unbind() => UiThread.Current.Post(_ => JavaSide.Call(_notifier, "serviceDisconnected", "()V"), null);

        public string GetChallenge(string type, string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId) || (type != "initial" && type != "rotate")) return null;
            var challenges = ClState.Read("challenges.json");
            if (type == "rotate" && challenges[deviceId] == null) return null;
            var challenge = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            challenges[deviceId] = challenge;
            ClState.Write("challenges.json", challenges);
            return challenge;
        }

        static byte[] Hmac(byte[] key, string data) { using (var h = new HMACSHA256(key)) return h.ComputeHash(Encoding.UTF8.GetBytes(data)); }

        public bool RegisterApp(string appId, string mobile, string deviceId, string hmac, string random)
        {
            var challenge = (string)ClState.Read("challenges.json")[deviceId ?? ""];
            if (challenge == null || hmac == null) return false;
            var token = Hmac(Encoding.UTF8.GetBytes(challenge), deviceId + "|" + mobile);
            var expected = Convert.ToBase64String(Hmac(token, appId + "|" + mobile + "|" + deviceId + "|" + random));
            if (expected != hmac) return false;
            var reg = ClState.Read("registration.json");
            reg[deviceId] = new JObject { ["appId"] = appId, ["mobile"] = mobile, ["token"] = Convert.ToBase64String(token), ["time"] = DateTime.UtcNow.ToString("o") };
            ClState.Write("registration.json", reg);
            return true;
        }

        sealed class Control { public string Type, SubType, DType; public int Length; }

        public void GetCredential(string keyCode, string xmlPayload, string controls, string configuration, string salt, string payInfo, string trust, string language, CLRemoteResultReceiver receiver)
        {
            List<Control> fields; JObject saltJ, config; string ki, key, title, message;
            try
            {
                saltJ = JObject.Parse(salt);
                config = string.IsNullOrWhiteSpace(configuration) ? new JObject() : JObject.Parse(configuration);
                string S(string n) => (string)saltJ[n] ?? "";
                string First(string n) => (string)(saltJ[n] as JArray)?.FirstOrDefault() ?? S(n);
                var deviceId = S("deviceId");
                var reg = (JObject)ClState.Read("registration.json")[deviceId];
                if (reg == null || (string)reg["mobile"] != S("mobileNumber")) throw new InvalidOperationException("App is not registered with the UPI common library");
                var credType = First("credType");
                var trustJ = string.IsNullOrWhiteSpace(trust) ? new JObject() : JObject.Parse(trust);
                var given = (string)trustJ[credType] ?? (string)trustJ.Properties().FirstOrDefault()?.Value;
                var expected = Convert.ToBase64String(Hmac(Convert.FromBase64String((string)reg["token"]),
                    string.Join("|", S("txnAmount"), First("txnId"), S("payerAddr"), S("payeeAddr"), S("appId"), S("mobileNumber"), deviceId)));
                if (given != expected) throw new InvalidOperationException("Trust validation failed");
                ki = Regex.Match(xmlPayload ?? "", "ki=\"([^\"]+)\"").Groups[1].Value;
                key = Regex.Match(xmlPayload ?? "", "<keyValue>([^<]+)</keyValue>").Groups[1].Value.Trim();
                if (key.Length == 0) throw new InvalidOperationException("No NPCI key in the XML payload");
                var list = (JArray)JObject.Parse(controls)["CredAllowed"] ?? new JArray();
                fields = list.Select(c => new Control
                {
                    Type = ((string)c["type"] ?? "").ToUpperInvariant(),
                    SubType = (string)c["subtype"] ?? (string)c["subType"],
                    DType = (string)c["dType"] ?? "NUM",
                    Length = int.TryParse((string)c["dLength"], out var n) ? n : 0
                }).Where(c => !string.IsNullOrEmpty(c.SubType)).ToList();
                if (fields.Count == 0) throw new InvalidOperationException("No credentials to capture");
                var purposes = new Dictionary<string, string> { ["reqBalEnq"] = "Balance enquiry", ["pay"] = "Payment", ["collect"] = "Approve collect request", ["mandate"] = "Mandate", ["setMpin"] = "Set UPI PIN", ["changeMpin"] = "Change UPI PIN" };
                title = string.Join(" - ", new[] { (string)config["payerBankName"], purposes.TryGetValue(credType, out var p) ? p : "Enter UPI PIN" }.Where(x => !string.IsNullOrEmpty(x)));
                message = Describe(payInfo);
            }
            catch (Exception e)
            {
                var b = new Bundle(); b.PutString("error", e.Message);
                receiver.Send(1, b);
                return;
            }
            var txnId = (string)(saltJ["txnId"] as JArray)?.FirstOrDefault() ?? (string)saltJ["txnId"] ?? "";
            bool resend = (string)config["resendOTPFeature"] == "true" && fields.Any(f => f.SubType == "SMS" || f.Type == "OTP");
            int limit = int.TryParse((string)config["issuerResendOTPLimit"], out var l) ? l : 3;
            // the PIN screen is the library's own activity: the app's activity stops under it and restarts when it closes
            Android.App.ActivityThread.MoveToBackground();
            Task.Run(async () => { try { await Ask(title, message, fields, resend, limit, txnId, ki, key, receiver); } finally { Android.App.ActivityThread.BringToForeground(); } });
        }

        static string Describe(string payInfo)
        {
            var labels = new Dictionary<string, string> { ["payeeName"] = "Payee", ["txnAmount"] = "Amount", ["payerAccount"] = "Account", ["account"] = "Account", ["note"] = "Remarks", ["MMIDNO"] = "MMID", ["MbileNo"] = "Mobile", ["IFSC"] = "IFSC", ["Adharno"] = "Aadhaar", ["IIN"] = "IIN" };
            if (string.IsNullOrWhiteSpace(payInfo)) return "";
            return string.Join("\n", JArray.Parse(payInfo).OfType<JObject>()
                .Select(o => ((string)o["name"], (string)o["value"]))
                .Where(x => x.Item1 != null && x.Item1 != "refId" && x.Item1 != "refUrl" && !string.IsNullOrEmpty(x.Item2))
                .Select(x => (labels.TryGetValue(x.Item1, out var lb) ? lb : x.Item1) + ": " + (x.Item1 == "txnAmount" ? "INR " + x.Item2 : x.Item2)));
        }

        static string Label(string subType)
        {
            switch (subType)
            {
                case "MPIN": return "UPI PIN";
                case "NMPIN": return "new UPI PIN";
                case "ATMPIN": return "ATM PIN";
                case "SMS": return "OTP";
                default: return subType;
            }
        }

        /// <summary>The library's PIN screen: a "pin" dialog with one field per control; Submit encrypts, Cancel answers 0, Resend OTP answers 2.</summary>
        static async Task Ask(string title, string message, List<Control> fields, bool resend, int limit, string txnId, string ki, string key, CLRemoteResultReceiver receiver)
        {
            int resends = 0; string notice = null;
            while (true)
            {
                var buttons = new List<string> { "Submit", "Cancel" };
                if (resend && resends < limit) buttons.Add("Resend OTP");
                var d = Phone.ShowDialog("pin", title, notice == null ? message : notice + "\n" + message, buttons, fields.Select(f => f.SubType));
                var answer = await d.Result.ConfigureAwait(false);
                if (answer == "Resend OTP") { resends++; notice = "OTP sent again"; receiver.Send(2, new Bundle()); continue; }
                if (answer != "Submit") { receiver.Send(0, new Bundle()); return; }
                var bad = fields.FirstOrDefault(f => !Valid(f, d.Fields.TryGetValue(f.SubType, out var v) ? v : null));
                if (bad != null) { notice = "Enter a valid " + Label(bad.SubType) + (bad.Length > 0 ? " (" + bad.Length + " digits)" : ""); continue; }
                var bundle = new Bundle();
                try
                {
                    var blocks = new JObject();
                    using (var rsa = RSA.Create())
                    {
                        rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(key), out _);
                        foreach (var f in fields)
                        {
                            var plain = Encoding.UTF8.GetBytes(txnId + "|" + d.Fields[f.SubType]);
                            var type = f.Type.Length > 0 ? f.Type : f.SubType == "SMS" ? "OTP" : f.SubType == "CARD" ? "CARD" : "PIN";
                            blocks[f.SubType] = new JObject
                            {
                                ["type"] = type, ["subType"] = f.SubType,
                                ["data"] = new JObject
                                {
                                    ["code"] = "NPCI", ["ki"] = ki, ["type"] = "",
                                    ["hmac"] = Convert.ToBase64String(SHA256.HashData(plain)),
                                    ["encryptedBase64String"] = Convert.ToBase64String(rsa.Encrypt(plain, RSAEncryptionPadding.OaepSHA256))
                                }
                            };
                        }
                    }
                    bundle.PutString("credBlocks", blocks.ToString(Formatting.None));
                }
                catch (Exception e) { bundle.PutString("error", "Could not encrypt the credentials: " + e.Message); }
                receiver.Send(1, bundle);
                return;
            }
        }

        static bool Valid(Control f, string value)
        {
            if (string.IsNullOrEmpty(value)) return false;
            if (f.Length > 0 && value.Length != f.Length) return false;
            return f.DType.ToUpperInvariant() != "NUM" || value.All(char.IsDigit);
        }
    }
}
