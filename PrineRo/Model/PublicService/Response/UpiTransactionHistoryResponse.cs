/*
 * Transaction history response whose entries also serve as SQLite rows keyed by an auto-increment
 * ID. Each entry nests three classes for raising a complaint: ComplaintRequest combines a Txn and
 * a ComplaintC with the transaction, message and reference IDs.
 */
using SQLite;
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiTransactionHistoryResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<UpiTransactionHistory> Response { get; set; }
    }

    public class UpiTransactionHistory
    {
        /// <summary>
        /// ID is assigned on SQLite insert, while TransactionId is the separate identifier carried
        /// in the data.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string VirtualId { get; set; }
        public string MobileNumber { get; set; }
        public string Remark { get; set; }
        public string Name { get; set; }
        public string TransactionId { get; set; }
        /// <summary>
        /// TransactionDate and ActualTxnDate are both stored as strings, so sorting on them orders
        /// text, not time.
        /// </summary>
        public string TransactionDate { get; set; }
        public string ReferenceId { get; set; }
        public string CustomerRefNo { get; set; }
        public string TransactionType { get; set; }
        public string FlowType { get; set; }
        public string TransactionFlow { get; set; }
        public string PayerAddress { get; set; }
        public string PayeeAddress { get; set; }
        public string PayerName { get; set; }
        public string Amount { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Each history row repeats its own ResponseCode, ResponseMessage and Response strings,
        /// separate from those of the wrapping response.
        /// </summary>
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string Response { get; set; }
        public string PayerType { get; set; }
        public string PayeeType { get; set; }
        public string Reason { get; set; }
        public string MessageId { get; set; }
        public string ActualTxnDate { get; set; }

        /// <summary>
        /// Nested types are reached as UpiTransactionHistory.ComplaintRequest and so on; as types
        /// rather than properties, they add no SQLite columns.
        /// </summary>
        public class ComplaintRequest
        {
            public Txn Txn { get; set; }
            public ComplaintC Complaint { get; set; }
            public string TransactionId { get; set; }
            public string MessageId { get; set; }
            public string ReferenceId { get; set; }
        }

        /// <summary>
        /// Txn uses lower-case names that serialize unchanged because no JSON attributes are
        /// present; orgTxnId, orgRrn and orgTxnDate are separate from id.
        /// </summary>
        public class Txn
        {
            public string id { get; set; }
            public string refId { get; set; }
            public string custRef { get; set; }
            public string ts { get; set; }
            public string note { get; set; }
            public string refCategory { get; set; }
            public string initiationMode { get; set; }
            public string purpose { get; set; }
            public string type { get; set; }
            public string subType { get; set; }
            public string orgTxnId { get; set; }
            public string orgRrn { get; set; }
            public string orgTxnDate { get; set; }
            public string refUrl { get; set; }
        }

        /// <summary>
        /// ComplaintC repeats the three adjustment fields of UpiTransactionComplaint and adds
        /// orgSettRespCode and currCycle.
        /// </summary>
        public class ComplaintC
        {
            public string reqAdjFlag { get; set; }
            public string reqAdjCode { get; set; }
            public string reqAdjAmount { get; set; }
            public string orgSettRespCode { get; set; }
            public string currCycle { get; set; }
        }
    }
}
