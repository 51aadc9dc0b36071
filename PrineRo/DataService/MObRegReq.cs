/*
 * Repeats BalEnquiryReq's members in the same order, including the credJson list, and adds
 * debitCardNo and debitExpDate as plain strings. The two classes are unrelated types, so values
 * move between them member by member.
 */
using System.Collections.Generic;

namespace PrineRo.DataService
{
    public class MObRegReq
    {
        public string txnId { get; set; }
        public string txnNote { get; set; }
        public string txnRefId { get; set; }
        public string txnRefUrl { get; set; }
        public string txnType { get; set; }
        public string payerAddr { get; set; }
        public string payerName { get; set; }
        public string payerSeqNum { get; set; }
        public string payerType { get; set; }
        public string payerCode { get; set; }
        public string mobileNo { get; set; }
        public string deviceId { get; set; }
        public string appId { get; set; }
        public string geoCode { get; set; }
        public string location { get; set; }
        public string ip { get; set; }
        public string deviceType { get; set; }
        public string osType { get; set; }
        public string capability { get; set; }
        public string ifsc { get; set; }
        public string accType { get; set; }
        public string addrType { get; set; }
        public string accNum { get; set; }
        public List<CredJson> credJson { get; set; }
        /// <summary>
        /// Text only; no format or length is checked here.
        /// </summary>
        public string debitCardNo { get; set; }
        public string debitExpDate { get; set; }
    }
}
