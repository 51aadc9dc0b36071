/*
 * Declares four serializable shapes: UPI, a string-only response record; Salt, public fields
 * mixing strings with an array and a string array; Trust, six named string fields; and data, a
 * name and value pair. [JsonProperty] with no name opts each member in under its own name.
 */
using Newtonsoft.Json;
using System;

namespace PrineRo.DataService
{
   /// <summary>
   /// All members except securityQues and ans also appear in UpiResponse, which has three numbered
   /// question and answer pairs instead.
   /// </summary>
   public class UPI
    {
        [JsonProperty]
        public string def { get; set; }
        [JsonProperty]
        public string msgId { get; set; }
        [JsonProperty]
        public string msg { get; set; }
        /// <summary>
        /// Typed as string, so a nested list reaches this member only as encoded text and needs a
        /// second parse.
        /// </summary>
        [JsonProperty]
        public string values { get; set; }
        [JsonProperty]
        public string beneDetails { get; set; }
        [JsonProperty]
        public string transHistory { get; set; }
        [JsonProperty]
        public string mobileNo { get; set; }
        [JsonProperty]
        public string payerName { get; set; }
        [JsonProperty]
        public string bankName { get; set; }
        [JsonProperty]
        public string imei { get; set; }
        [JsonProperty]
        public string deviceId { get; set; }
        [JsonProperty]
        public string lastLogin { get; set; }
        [JsonProperty]
        public string strList { get; set; }
        [JsonProperty]
        public string dob { get; set; }
        [JsonProperty]
        public string fName { get; set; }
        [JsonProperty]
        public string lName { get; set; }
        [JsonProperty]
        public string gender { get; set; }
        [JsonProperty]
        public string securityQues { get; set; }
        [JsonProperty]
        public string ans { get; set; }
        [JsonProperty]
        public string aadharNo { get; set; }
        [JsonProperty]
        public string email { get; set; }
        [JsonProperty]
        public string logDateTime { get; set; }
        [JsonProperty]
        public string complaintHistory { get; set; }
        [JsonProperty]
        public string logUpixmlresp { get; set; }

    }

   public class Salt
    {
        [JsonProperty]
        public string payeeAddr;

        [JsonProperty]
        public string appId;

        [JsonProperty]
        public string payerAddr;

        [JsonProperty]
        public string mobileNumber;

        [JsonProperty]
        public string deviceId;

        [JsonProperty]
        public string txnAmount;

        /// <summary>
        /// Declared as System.Array, so any array type can be assigned, and it serializes as a JSON
        /// array of its elements.
        /// </summary>
        [JsonProperty]
        public System.Array txnId;

        [JsonProperty]
        public string[] credType;

        [JsonProperty]
        public string random;
    }

    public class Trust
    {
        /// <summary>
        /// DefaultValue("") takes effect only when DefaultValueHandling is set to Ignore or
        /// Populate; with Populate, a missing key becomes an empty string rather than null.
        /// </summary>
        [JsonProperty("reqBalEnq")][System.ComponentModel.DefaultValue("")] public string reqBalEnq;

        [JsonProperty("setMpin")][System.ComponentModel.DefaultValue("")] public string setMpin;

        [JsonProperty("pay")][System.ComponentModel.DefaultValue("")] public string pay;

        [JsonProperty("mandate")][System.ComponentModel.DefaultValue("")] public string mandate;

        [JsonProperty("changeMpin")][System.ComponentModel.DefaultValue("")] public string changeMpin;

        [JsonProperty("collect")][System.ComponentModel.DefaultValue("")] public string collect;
    }

    /// <summary>
    /// Lowercase name, distinct from Data in Balance.cs; both live in one namespace because C#
    /// names are case-sensitive.
    /// </summary>
    public class data
    {
        public string value;

        public string name;
    }
}
