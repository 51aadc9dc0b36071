/*
 * Holds process-wide strings in static members, so any code can read or set session values like
 * the token and device ID without passing an instance around.
 */
namespace PrineRo.DataService
{
    public static class Assets{
        public static string Token { get; set; }
        public static string Challenge { get; set; }
        public static string DeviceID { get; set; }
        public static string HMAC { get; set; }

        public static string XmlPayload { get; set; }
        public static string Balancedata { get; set; }

        /// <summary>
        /// Plain static fields, unlike the consts below, so code can reassign these at runtime.
        /// </summary>
        public static string ServiceURL = "https://203.0.113.87/TBGPRS/WebService1.asmx";
        public static string SessionKeyVersion = "A_4.0";

        public const string SharedPreferences_Name = "Pellaren";
        public const string KeySize = "24";



    }
}
