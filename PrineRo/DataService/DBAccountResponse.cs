/*
 * Extends the Account members with ID, owner and status fields, and holds mmid as a string where
 * Account uses object. CredsAllowed, shared by Account, AddbankRequest and this class, has the
 * same four members as LibCredAllowed.
 */
namespace PrineRo.DataService
{
    public class DBAccountResponse
    {
        /// <summary>
        /// An int, so a missing key leaves 0.
        /// </summary>
        public int ID { get; set; }
        public string payerAddr { get; set; }
        public string bankName { get; set; }
        public string accType { get; set; }
        public string mbeba { get; set; }
        public string accRefNumber { get; set; }
        public string maskedAccNumber { get; set; }
        public string ifsc { get; set; }
        public string mmid { get; set; }
        public string name { get; set; }
        public string aeba { get; set; }
        public string mobileNo { get; set; }
        public string statusAct { get; set; }
        public string statusDef { get; set; }
        public string limitAmount { get; set; }
        public CredsAllowed credsAllowed { get; set; }
    }

    public class CredsAllowed
    {
        public string type { get; set; }
        public string subtype { get; set; }
        public string dType { get; set; }
        public string dLength { get; set; }
    }
}
