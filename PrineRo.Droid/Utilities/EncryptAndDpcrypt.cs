using System;
using System.Security.Cryptography;
using System.Text;
using Android.Graphics;
using Org.Alberix.Upi.Security.Services;
using PrineRo.DataService;
using PrineRo.Droid.XCropImage;

namespace PrineRo.Droid.Utilities
{
    // Keys and MACs the app hands to the UPI common library (CL): salt random, registerApp HMAC, per-transaction trust.
    public static class EncryptAndDpcrypt
    {
        public static CLServices getService;

        static string _bankimage;
        // Bank logo shown by the CL PIN screen: Base64 PNG of the applogo drawable.
        public static string bankimage
        {
            get
            {
                if (_bankimage == null)
                {
                    try
                    {
                        var logo = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.applogo);
                        _bankimage = Convert.ToBase64String(logo.BitmapToBytes());
                    }
                    catch (Exception) { return ""; }
                }
                return _bankimage;
            }
        }

        public static string getSalt()
        {
            return Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
        }

        public static string populateHMAC(string appId, string mobileNumber, string token, string deviceId, string random)
        {
            return Hmac(token, appId + "|" + mobileNumber + "|" + deviceId + "|" + random);
        }

        public static string CreateTrust(Salt salt, string token)
        {
            return Hmac(token, salt.txnAmount + "|" + salt.txnId.GetValue(0) + "|" + salt.payerAddr + "|" + salt.payeeAddr + "|"
                + salt.appId + "|" + salt.mobileNumber + "|" + salt.deviceId);
        }

        static string Hmac(string tokenHex, string data)
        {
            using (var hmac = new HMACSHA256(Convert.FromHexString(tokenHex)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
        }
    }
}
