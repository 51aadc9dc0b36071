/*
 * Models a request that nests payer, device, account and credential objects, and a response whose
 * four keys each hold the same type, subType and data shape. BalUpiRequest gathers the payer parts
 * plus a list of CredDetail, each wrapping a Data payload. BalResponse maps MPIN, SMS, NMPIN and
 * ATMPIN to four identically shaped classes whose data is a ResData, while UPIToken is a separate
 * three-string envelope.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrineRo.DataService
{
    #region Request
   /// <summary>
   /// Same members as BalData; C# names are case-sensitive, so this type and the lowercase data
   /// type in UPIModel.cs coexist in one namespace.
   /// </summary>
   public class Data{
        public string code { get; set; }
        public string ki { get; set; }
        public string type { get; set; }
        public string hmac { get; set; }
        public string encryptedBase64String { get; set; }
    }
    public class CredDetail
    {
        public string Type { get; set; }
        public string SubType { get; set; }
        public Data Data { get; set; }
    }
    public class BalUpiRequest
    {
        /// <summary>
        /// Object-typed members take any value; on deserialization a JSON primitive becomes a boxed
        /// primitive and a JSON object becomes a JObject.
        /// </summary>
        public object TransactionId { get; set; }
        public object MessageId { get; set; }
        public object Note { get; set; }
        public object ReferenceId { get; set; }
        public object ReferenceUrl { get; set; }
        public string TransactionType { get; set; }
        /// <summary>
        /// Camel-cased unlike its neighbours, so the written key is cardNumber; reading still
        /// matches keys case-insensitively.
        /// </summary>
        public string cardNumber { get; set; }
        public string cardExpiryDate { get; set; }
        public PayerDetails PayerDetails { get; set; }
        public PayerDeviceDetails PayerDeviceDetails { get; set; }
        public PayerAccountDetails PayerAccountDetails { get; set; }
        public List<CredDetail> CredDetails { get; set; }
        public object Amount { get; set; }

    }
    #endregion

    #region Response
   public class ResData
    {
        public string code { get; set; }
        public string encryptedBase64String { get; set; }
        public object hmac { get; set; }
        public string ki { get; set; }
        public object pid { get; set; }
        public object skey { get; set; }
        public object type { get; set; }
    }
    public class MPIN
    {
        public ResData data { get; set; }
        public string subType { get; set; }
        public string type { get; set; }
    }
    public class SMS
    {
        public ResData data { get; set; }
        public string subType { get; set; }
        public string type { get; set; }
    }
    public class NMPIN
    {
        public ResData data { get; set; }
        public string subType { get; set; }
        public string type { get; set; }
    }
    public class ATMPIN
    {
        public ResData data { get; set; }
        public string subType { get; set; }
        public string type { get; set; }
    }
    /// <summary>
    /// A key absent from the response leaves its property null, so callers check each one before
    /// reading its data.
    /// </summary>
    public class BalResponse
    {
        public MPIN MPIN { get; set; }
        public SMS SMS { get; set; }
        public NMPIN NMPIN { get; set; }
        public ATMPIN ATMPIN { get; set; }
    }

    public class UPIToken
    {
        [JsonProperty]
        public string ResponseCode { get; set; }

        [JsonProperty]
        public string ResponseMessage { get; set; }

        [JsonProperty]
        public string Response { get; set; }
    }

    #endregion
}
