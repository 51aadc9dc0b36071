/*
 * Android implementations of platform helpers called from shared code. They compute a SHA-256
 * token checksum, parse scanned payment QR strings into key/value dictionaries, read device
 * identifiers, set the clipboard, kill the process, encrypt with Triple DES and toggle a manifest
 * component. Each Task-returning method stores a new TaskCompletionSource in a static property,
 * completes it before returning, and hands back the finished task. Parsing of the tag-length-value
 * QR format shares two instance dictionaries across getScannerData, SplitMainData and
 * SplitSubData, so parses on one instance must not run at the same time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Android.Text.Format;
using Android.Util;
using Android.Widget;
using PrineRo.Droid.DependencyService;
using PrineRo.Interface;
using Xamarin.Forms;
using Application = Android.App.Application;
using Java.Security;
using Javax.Crypto;
using Javax.Crypto.Spec;
using Java.Security.Spec;
using Android.Telephony;
using PrineRo.Views;
using WifiManager = Android.Net.Wifi.WifiManager;
using System.Text;

namespace PrineRo.Droid.Dependency
{
    public class DependecyUtils : IPlatFormHelper
    {
		/// <summary>
		/// These three sources are replaced on every call to their method; being static, a call on
		/// any instance overwrites the reference left by an earlier call.
		/// </summary>
		public static TaskCompletionSource<string> ChecksumTaskCompletionSource { get; set; }
		public static TaskCompletionSource<string> EncrpytTaskCompletionSource { get; set; }
        public static TaskCompletionSource<Dictionary<string,string>> Scannerdatacomplted { get; set; }

		/// <summary>
		/// Filled by SplitMainData during one parse and then returned itself as the task result.
		/// The next tag-length-value parse on this instance clears it, which also empties a result
		/// a caller still holds.
		/// </summary>
		Dictionary<string, string> bharatqrscandict =new Dictionary<string, string>();
        /// <summary>
        /// Scratch map from subtag to value, cleared and refilled on each SplitSubData call.
        /// </summary>
        Dictionary<string, string> subbharatqrscandict = new Dictionary<string, string>();
        /// <summary>
        /// Assigned only when the input has more than 14 characters; for shorter input it keeps
        /// whatever the previous call on this instance left.
        /// </summary>
        private bool isMandateQR;

        /// <summary>
        /// Appends the key to the data, hashes the UTF-8 bytes with SHA-256 and returns "TOK" plus
        /// 64 lowercase hex digits. For example, data "a" with key "b" hashes the string "ab".
        /// </summary>
        public Task<string> CalculateChecksum(string data, string checksumkey)
        {
            ChecksumTaskCompletionSource = new TaskCompletionSource<string>();
            
            string data_checksum = data + checksumkey;
            MessageDigest sha = MessageDigest.GetInstance("SHA-256");
            sha.Update(Encoding.UTF8.GetBytes(data_checksum));
            var hv = sha.Digest();
            System.Text.StringBuilder builder = new System.Text.StringBuilder(hv.Length * 2);
            foreach (byte b in hv)
            {
                // Each of the 32 digest bytes becomes exactly two lowercase hex digits (0x0A gives
                // "0a"), which makes the 64-character length.
                builder.Append(string.Format("{0:x2}", b & 0xff));

            }
           
            ChecksumTaskCompletionSource.SetResult("TOK"+ builder.ToString());
            return ChecksumTaskCompletionSource.Task;

        }

        public Task<Dictionary<string, string>> getScannerData(string data)
        {
            Scannerdatacomplted = new TaskCompletionSource<Dictionary<string, string>>();
            var UPIqr = data.StartsWith("upi:", StringComparison.Ordinal);
            var BharaqeQR = data.StartsWith("000201", StringComparison.Ordinal);
            if (data.Length>14)
            {
                isMandateQR = data.Substring(0, 13) == "upi://collect";
            }
            if (isMandateQR)
            {
                try
                {
                    var dictmandate = new Dictionary<string, string>();
                    dictmandate.Clear();
                    // Removes "%20" first, then every other '%', so escapes lose their marker
                    // instead of being decoded: "a%2Cb" becomes "a2Cb".
                    string modifiedurl = data.Replace("%20", "");
                    modifiedurl = modifiedurl.Replace("%", "");
                    Uri myUri = new Uri(modifiedurl);
                    // Uri.Query starts with '?', so IndexOf returns 0 and the whole query is kept.
                    // A URI with no query gives -1, and Substring then throws into the catch
                    // below.
                    var queryString = myUri.Query.Substring(myUri.Query.IndexOf('?'));
                    var queryDict = System.Web.HttpUtility.ParseQueryString(queryString);
                    // Without a payee address "pa", no key is set here and the final fallback
                    // supplies the invalid result.
                    if (queryDict["pa"] != null)
                    {
                        if (queryDict["pn"] != null)
                        {
                            dictmandate.Add("setPn", queryDict["pn"]);
                        }
                        if (queryDict["pa"] != null)
                        {
                            dictmandate.Add("setPa", queryDict["pa"]);
                        }
                        // A missing "mc" parameter is filled with "0000" instead of being left
                        // out.
                        if (queryDict["mc"] != null)
                        {
                            dictmandate.Add("setMc", queryDict["mc"]);
                        }
                        else
                        {
                            dictmandate.Add("setMc", "0000");
                        }
                        if (queryDict["tid"] != null)
                        {
                            dictmandate.Add("setTid", queryDict["tid"]);
                        }
                        if (queryDict["tr"] != null)
                        {
                            dictmandate.Add("setTr", queryDict["tr"]);
                        }
                        if (queryDict["tn"] != null)
                        {
                            dictmandate.Add("setTn", queryDict["tn"]);
                        }
                        if (queryDict["am"] != null)
                        {
                            dictmandate.Add("setAm", queryDict["am"]);
                        }
                        if (queryDict["mam"] != null)
                        {
                            dictmandate.Add("setMam", queryDict["mam"]);
                        }
                        if (queryDict["cu"] != null)
                        {
                            dictmandate.Add("setCu", queryDict["cu"]);
                        }
                        if (queryDict["url"] != null)
                        {
                            dictmandate.Add("setUrl", queryDict["url"]);
                        }
                        //qr type
                        if (!dictmandate.ContainsKey("setAm"))
                        {
                            // Amount normalisation: a missing or empty "am"/"mam" becomes the
                            // string "null", and exactly "0.00" becomes "0". Any other text, such
                            // as "0.0" or "10", passes through unchanged.
                            dictmandate.Add("setAm", "null");
                        }
                        if (!dictmandate.ContainsKey("setMam"))
                        {
                            dictmandate.Add("setMam", "null");
                        }
                        if (!dictmandate.ContainsKey("setTid"))
                        {
                            dictmandate.Add("setTid", "");
                        }
                        if (dictmandate["setAm"] == "")
                        {
                            dictmandate["setAm"] = "null";
                        }
                        if (dictmandate["setMam"] == "")
                        {
                            dictmandate["setMam"] = "null";
                        }
                        if (dictmandate["setAm"] == "0.00")
                        {
                            dictmandate["setAm"] = "0";
                        }
                        if (dictmandate["setMam"] == "0.00")
                        {
                            dictmandate["setMam"] = "0";
                        }
                        // No earlier step adds QrType or QrValidatity, so every successful collect
                        // parse reports "Regular" and "true".
                        if (!dictmandate.ContainsKey("QrType"))
                        {
                            dictmandate.Add("QrType", "Regular");
                        }
                        //QR Type End
                        if (!dictmandate.ContainsKey("QrValidatity"))
                        {
                            dictmandate.Add("QrValidatity", "true");
                        }
                        // Only the collect branch copies the validity window, "umn" and "sign".
                        if (queryDict["validitystart"] != null)
                        {
                            dictmandate.Add("QrValidityStart", queryDict["validitystart"]);
                        }
                        if (queryDict["validityend"] != null)
                        {
                            dictmandate.Add("QrValidatityEnd", queryDict["validityend"]);
                        }
                        if (queryDict["umn"] != null)
                        {
                            dictmandate.Add("setUmn", queryDict["umn"]);
                        }
                        if (queryDict["sign"] != null)
                        {
                            dictmandate.Add("setSign", queryDict["sign"]);
                        }
                        Scannerdatacomplted.SetResult(dictmandate);
                    }
                }
                catch(Exception)
                {
                    // A malformed URI, a missing query or any other exception gives a result with
                    // an empty payee, "Regular" type and validity "false".
                    var exceptiondict = new Dictionary<string, string>();
                    exceptiondict.Add("setPa", "");
                    exceptiondict.Add("QrType", "Regular");
                    exceptiondict.Add("QrValidatity", "false");
                    Scannerdatacomplted.SetResult(exceptiondict);
                }
            }
            else
            if (UPIqr)
            {
                try
                {
                    var dictreg = new Dictionary<string, string>();
                    dictreg.Clear();
                    string modifiedurl = data.Replace("%20", "");
                    modifiedurl = modifiedurl.Replace("%", "");
                    Uri myUri = new Uri(modifiedurl);
                    var queryString = myUri.Query.Substring(myUri.Query.IndexOf('?'));
                    var queryDict = System.Web.HttpUtility.ParseQueryString(queryString);
                    if(queryDict["pa"]!=null)
                    {
                        if (queryDict["pn"] != null)
                        {
                            dictreg.Add("setPn", queryDict["pn"]);
                        }
                        if (queryDict["pa"] != null)
                        {
                            dictreg.Add("setPa", queryDict["pa"]);
                        }
                        if (queryDict["mc"] != null)
                        {
                            dictreg.Add("setMc", queryDict["mc"]);
                        }
                        else
                        {
                            dictreg.Add("setMc", "0000");
                        }
                        if (queryDict["tid"] != null)
                        {
                            dictreg.Add("setTid", queryDict["tid"]);
                        }
                        if (queryDict["tr"] != null)
                        {
                            dictreg.Add("setTr", queryDict["tr"]);
                        }
                        if (queryDict["tn"] != null)
                        {
                            dictreg.Add("setTn", queryDict["tn"]);
                        }
                        if (queryDict["am"] != null)
                        {
                            dictreg.Add("setAm", queryDict["am"]);
                        }
                        if (queryDict["mam"] != null)
                        {
                            dictreg.Add("setMam", queryDict["mam"]);
                        }
                        if (queryDict["cu"] != null)
                        {
                            dictreg.Add("setCu", queryDict["cu"]);
                        }
                        if (queryDict["url"] != null)
                        {
                            dictreg.Add("setUrl", queryDict["url"]);
                        }
                        //qr type
                        if (!dictreg.ContainsKey("setAm"))
                        {
                            dictreg.Add("setAm", "null");
                        }
                        if (!dictreg.ContainsKey("setMam"))
                        {
                            dictreg.Add("setMam", "null");
                        }
                        if (!dictreg.ContainsKey("setTid"))
                        {
                            dictreg.Add("setTid", "");
                        }
                        // Unlike the collect branch, the regular branch fills a missing setUrl
                        // with "" so the key is always present.
                        if (!dictreg.ContainsKey("setUrl"))
                        {
                            dictreg.Add("setUrl", "");
                        }
                        if (dictreg["setAm"]=="")
                        {
                            dictreg["setAm"] = "null";
                        }
                        if (dictreg["setMam"] == "")
                        {
                            dictreg["setMam"] = "null";
                        }
                        if (dictreg["setAm"]=="0.00")
                        {
                            dictreg["setAm"] = "0";
                        }
                        if (dictreg["setMam"] == "0.00")
                        {
                            dictreg["setMam"] = "0";
                        }
                        if (!dictreg.ContainsKey("QrType"))
                        {
                            dictreg.Add("QrType", "Regular");
                        }
                        //qr type end
                        if (!dictreg.ContainsKey("QrValidatity"))
                        {
                            dictreg.Add("QrValidatity", "true");
                        }
                        Scannerdatacomplted.SetResult(dictreg);
                    }
                }
                catch (Exception)
                {
                    var exceptiondict = new Dictionary<string, string>();
                    exceptiondict.Add("setPa", "");
                    exceptiondict.Add("QrType", "Regular");
                    exceptiondict.Add("QrValidatity", "false");
                    Scannerdatacomplted.SetResult(exceptiondict);
                }
            }
            
            else if (BharaqeQR)
            {
                // Consumes the string one top-level field at a time; each SplitMainData call
                // returns the unread remainder until nothing is left.
                bharatqrscandict.Clear();
                try
                {
                    while (data.Length > 0)
                    {
                        data = SplitMainData(data);
                    }
                    if (!bharatqrscandict.ContainsKey("QrValidatity"))
                    {
                        bharatqrscandict.Add("QrValidatity", "true");
                    }
                    
                }
                catch (Exception)
                {
                    // A non-numeric length, a value longer than the remaining text or a repeated
                    // tag (Dictionary.Add throws) marks the code invalid. Fields parsed before the
                    // error are kept, and defaults are still filled below.
                    if (!bharatqrscandict.ContainsKey("QrValidatity"))
                    {
                        bharatqrscandict.Add("QrValidatity", "false");
                    }
                }
                //qr type
                //setpn 59
                bharatqrscandict.Add("QrType", "BharatQR");
                // Absent fields are added with a real null value, except setAm and setMam, which
                // get the string "null" as in the UPI branches.
                if (!bharatqrscandict.ContainsKey("setAm"))
                {
                    bharatqrscandict.Add("setAm", "null");
                }
                if (!bharatqrscandict.ContainsKey("setMam"))
                {
                    bharatqrscandict.Add("setMam", "null");
                }
           
                
                if (!bharatqrscandict.ContainsKey("setAccData"))
                {
                    bharatqrscandict.Add("setAccData", null);
                }
                if (!bharatqrscandict.ContainsKey("setPa"))
                {
                    bharatqrscandict.Add("setPa", null);
                }
                if (!bharatqrscandict.ContainsKey("setTr"))
                {
                    bharatqrscandict.Add("setTr", null);
                }
                if (!bharatqrscandict.ContainsKey("setUrl"))
                {
                    bharatqrscandict.Add("setUrl", null);
                }
                if (!bharatqrscandict.ContainsKey("setAadhaarData"))
                {
                    bharatqrscandict.Add("setAadhaarData", null);
                }
                if (!bharatqrscandict.ContainsKey("setMc"))
                {
                    bharatqrscandict.Add("setMc", null);
                }
                if (!bharatqrscandict.ContainsKey("setCu"))
                {
                    bharatqrscandict.Add("setCu", null);
                }
                if (!bharatqrscandict.ContainsKey("setPn"))
                {
                    bharatqrscandict.Add("setPn", null);
                }
                if (!bharatqrscandict.ContainsKey("setTn"))
                {
                    bharatqrscandict.Add("setTn", null);
                }
                //qr type
                Scannerdatacomplted.SetResult(bharatqrscandict);
            }
            // Covers every path that set no result, e.g. "hello", or "upi:pay?pn=x" with no "pa".
            // The returned task is therefore always complete.
            if (!Scannerdatacomplted.Task.IsCompleted)
            {
                var invaliddict = new Dictionary<string, string>();
                invaliddict.Add("setPa", "");
                invaliddict.Add("QrType", "Regular");
                invaliddict.Add("QrValidatity", "false");
                Scannerdatacomplted.SetResult(invaliddict);
            }
            return Scannerdatacomplted.Task;
        }

        /// <summary>
        /// Reads one field: a two-character tag, a two-digit decimal length, then that many
        /// characters of value. For "520412345303ABC" the tag is "52", the length "04" and the
        /// value "1234", so setMc becomes "1234" and "5303ABC" is returned. Tags not listed below
        /// are consumed and ignored, such as the leading "00"/"02"/"01" of "000201".
        /// </summary>
        public string SplitMainData(string qrdata)
        {
            string tag = "";
            string length = "";
            string value = "";
            int length1 = 0;
            //here i need 1st 2 chars
             tag = qrdata.Substring(0, 2);
            // Writes every tag it reads to the console.
            Console.WriteLine("---------->" + tag);
            //2nd 2 chars
			length = qrdata.Substring(2, 2);
			// A length that is not digits throws here; a declared length longer than the remaining
			// text throws on the next line. Both propagate to getScannerData's catch.
			length1 = Int32.Parse(length);
			value = qrdata.Substring(4, length1);
		
            // Every tag below uses Add, so a second occurrence of any recognised tag throws.
            if(tag=="08")
            {
               bharatqrscandict.Add("setAccData", value);
            }
             // Tags 26, 27, 28 and 62 hold nested fields; each SplitSubData call re-parses the
             // whole nested value to extract one subtag.
             if (tag == "26")
             {
                bharatqrscandict.Add("setPa", SplitSubData(value,"01"));
                bharatqrscandict.Add("setMam", SplitSubData(value, "02"));
             }
             if (tag == "27")
             {
                bharatqrscandict.Add("setTr", SplitSubData(value, "01"));
                bharatqrscandict.Add("setUrl", SplitSubData(value, "02"));
             }
             if (tag == "28")
             {
                bharatqrscandict.Add("setAadhaarData", SplitSubData(value, "01"));
             }
             if (tag == "52")
             {
                bharatqrscandict.Add("setMc", value);
             }
             if (tag == "53")
             {
                bharatqrscandict.Add("setCu", value);
             }
             if (tag == "54")
             {
                bharatqrscandict.Add("setAm", value);
             }
             if (tag == "59")
             {
                bharatqrscandict.Add("setPn", value);
             }
             if (tag == "62")
             {
                bharatqrscandict.Add("setTn", SplitSubData(value, "08"));
             }
            // Returns the text after this field; since value.Length equals length1, this is the
            // same as qrdata.Substring(4 + length1).
            return qrdata.Substring((tag+ length + value).Length, qrdata.Length- (tag + length + value).Length);

        }

        /// <summary>
        /// Parses the entire nested value into the subtag map, then returns the requested subtag's
        /// value, or null when it is absent. For ("0004abcd0102XY", "01") it stores 00→"abcd" and
        /// 01→"XY" and returns "XY".
        /// </summary>
        public string SplitSubData(string subqrdata, string subtag)
        {
            // Cleared first because the map is shared across calls, and Add would otherwise throw
            // on a subtag left from an earlier field.
            subbharatqrscandict.Clear();
            string subtag1 = "";
            string sublength = "";
            string subvalue = "";
            int sublength1 = 0;
            while (subqrdata.Length > 0)
            {
                //here i need 1st 2 chars
                 subtag1 = subqrdata.Substring(0, 2);
                //2nd 2 chars
                 sublength = subqrdata.Substring(2, 2);
                 // Same layout as the top level: two-character subtag, two-digit length, value; a
                 // malformed length or a short value throws to the caller.
                 sublength1 = Int32.Parse(sublength);
                 subvalue = subqrdata.Substring(4, sublength1);
                // A subtag repeated within one nested value throws here.
                subbharatqrscandict.Add(subtag1, subvalue);
                // Drops the field just read, so the loop ends once the nested value is fully
                // consumed.
                subqrdata = subqrdata.Substring((subtag1 + sublength + subvalue).Length, subqrdata.Length- (subtag1 + sublength + subvalue).Length);
            }
            if (subbharatqrscandict.ContainsKey(subtag))
            {
                return subbharatqrscandict[subtag];
            }
            return null;
        }

        public static void getInfo()
        {
            TelephonyInfo telephonyInfo = TelephonyInfo.getInstance(Forms.Context);

            string imeiSIM1 = TelephonyInfo.getImeiSIM1();
            string imeiSIM2 = TelephonyInfo.getImeiSIM2();

            bool isSIM1Ready = TelephonyInfo.checkisSIM1Ready();
            bool isSIM2Ready = TelephonyInfo.checkisSIM2Ready();

            bool isDualSIM = TelephonyInfo.isDualActiveSIMS();
       
        }


		/// <summary>
		/// Returns the ANDROID_ID secure setting, read through the application context.
		/// </summary>
		public string Get_DeviceID()
        {
            string result ="";

           result = Android.Provider.Settings.Secure.GetString(Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId); 
           
            return result;
        }
      
		/// <summary>
		/// Reads the telephony service's device id through the current Forms context.
		/// </summary>
		public string imei_get()
		{
            TelephonyManager telephonyManager = (TelephonyManager)Forms.Context.GetSystemService(Context.TelephonyService);

            return telephonyManager.DeviceId; 
		}

		/// <summary>
		/// Reads the same ANDROID_ID setting as Get_DeviceID, but through the Forms context's
		/// application context.
		/// </summary>
		public String DeviceID()
		{
            try
            {
                // below line gives the "Android ID" of your phone
                return Android.Provider.Settings.Secure.GetString(Forms.Context.ApplicationContext.ContentResolver, Android.Provider.Settings.Secure.AndroidId);

            }
            catch (Exception ex)
            {
                throw ex;
            }
		}

		/// <summary>
		/// Kills this process at once without finishing any activity first.
		/// </summary>
		public void CloseApp()
        {
            Process.KillProcess(Process.MyPid());
        }

       
		/// <summary>
		/// Puts the text on the clipboard as a plain-text clip and returns the ToString() of the
		/// clip just set, which is a description of the clip and not the input text.
		/// </summary>
		public string CopyToClipboard(string text)
		{
         

			ClipboardManager clipboard = (ClipboardManager)Forms.Context.GetSystemService(Context.ClipboardService);
            // "xxx_title" is only the clip's label; the clip's content is the given text.
            ClipData clip = ClipData.NewPlainText("xxx_title", text);
            clipboard.PrimaryClip = clip;
            string textz = clipboard.PrimaryClip.ToString();

			return textz;
		}

        /// <summary>
        /// Triple DES ("DESede") in CBC mode with PKCS5 padding and a newly allocated 8-byte IV.
        /// Output is the input length rounded up to the next multiple of 8 bytes, with a full extra
        /// block when already aligned: 5 bytes give 8, and 8 give 16.
        /// </summary>
        public static byte[] encrypt(byte[] data, byte[] key)
        {
            SecretKeySpec secretKeySpec = new SecretKeySpec(key, "DESede");

            byte[] ivKey = new byte[8];
            IvParameterSpec ivSpec = new IvParameterSpec(ivKey);
            Cipher cipher = Cipher.GetInstance("DESede/CBC/PKCS5Padding");
            cipher.Init(CipherMode.EncryptMode, secretKeySpec, ivSpec);
            return cipher.DoFinal(data);
        }
        /// <summary>
        /// Encrypts the UTF-8 bytes of the plaintext with a 24-byte key derived from RandomKey and
        /// returns the ciphertext as Base64.
        /// </summary>
        public Task<string> Encrypt(string Plaintext, string RandomKey)
		{
            EncrpytTaskCompletionSource = new TaskCompletionSource<string>();

            byte[] encrypted = null;
            try
            {
                byte[] plainTextbytes = Encoding.UTF8.GetBytes(Plaintext);
                byte[] encryptionKeyBytes = Encoding.UTF8.GetBytes(RandomKey);
                // The key's UTF-8 bytes are fitted to 24: a 10-byte key fills mykey[0..9] and the
                // rest stay zero, while a 30-byte key keeps only its first 24 bytes.
                var size= System.Math.Min(encryptionKeyBytes.Length, 24);
                byte[]  mykey=new byte[24];
                System.Array.Copy(encryptionKeyBytes, 0,mykey, 0, size);
                encrypted = encrypt(plainTextbytes, mykey);
            }
            catch (System.Exception)
            {

            }
            EncrpytTaskCompletionSource.SetResult(Convert.ToBase64String(encrypted, 0, encrypted.Length));
            return EncrpytTaskCompletionSource.Task;
        }

		/// <summary>
		/// Enables or disables the named activity component depending on whether the app's customer
		/// is registered.
		/// </summary>
		public void UpdateIntentFilter()
		{
            var comp = ComponentEnabledState.Disabled;
            // A missing "IsRegisteredCustomer" value comes back as null, and Convert.ToBoolean
            // turns null into false. Only "True"/"False" text, in any case, converts; other text
            // throws FormatException.
            if (Convert.ToBoolean(Plugin.SecureStorage.CrossSecureStorage.Current.GetValue("IsRegisteredCustomer", null)))
            {
                comp = ComponentEnabledState.Enabled;
            }

            Context _context = Application.Context;
            PackageManager p = _context.PackageManager;

            ComponentName componentName = new ComponentName(_context, "com.pellaren.dnsbupi.act_intent");
            // DontKillApp applies the change without the system stopping this app's process.
            p.SetComponentEnabledSetting(componentName, comp, ComponentEnableOption.DontKillApp);

        }
    }
}
