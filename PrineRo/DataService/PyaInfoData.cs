/*
 * Starts with CollectReject's 28 members in the same order and adds ifsc, adharno, iin, BankName
 * and mmid. One object therefore carries a collect request together with the payer's bank
 * identifiers. Here mmid is a string, while Account and AddbankRequest type it as object.
 */
namespace PrineRo.DataService
{
    public class PyaInfoData
    {
        public string payerCode { get; set; }
        public string appId { get; set; }
        public string location { get; set; }
        public string payeeAddr { get; set; }
        public string txnId { get; set; }
        public string payeeName { get; set; }
        public string amount { get; set; }
        public string txnRefUrl { get; set; }
        public string deviceType { get; set; }
        public string txnNote { get; set; }
        public string msgId { get; set; }
        public string payeeType { get; set; }
        public string capability { get; set; }
        public string deviceId { get; set; }
        public string txnType { get; set; }
        public string payerSeqNum { get; set; }
        public string txnRefId { get; set; }
        public string payerType { get; set; }
        public string payeeCode { get; set; }
        public string osType { get; set; }
        public string geoCode { get; set; }
        public string ip { get; set; }
        public string payerAddr { get; set; }
        public string payeeSeqNum { get; set; }
        public string accNum { get; set; }
        public string custRef { get; set; }
        public string mobileNo { get; set; }
        public string payerName { get; set; }
        public string ifsc { get; set; }
        public string adharno { get; set; }
        public string iin { get; set; }
        /// <summary>
        /// PascalCase unlike bankName elsewhere, so the written key is BankName. Reading accepts
        /// either casing because Newtonsoft falls back to a case-insensitive match.
        /// </summary>
        public string BankName { get; set; }
        public string mmid { get; set; }
    }
}
