/*
 * Mirrors UpiMainRequest field for field, except that it has no PaymentTxn and its CredDetails
 * list holds UpiCredDetailsMandate entries, while NewCredDetails still holds UpiCredDetails. Code
 * copying between the two types must therefore convert that credential list and drop the payment
 * block.
 */
using System.Collections.Generic;

namespace PrineRo.Model.RequestModel
{
    public class UpiMainRequestMandate
    {
        public string TransactionId { get; set; }
        public string MessageId { get; set; }
        public string Note { get; set; }
        public string DeviceChallenge { get; set; }
        public string ReferenceId { get; set; }
        public string CollectExpiryAfter { get; set; }
        public string TransactionType { get; set; }
        public string TransactionSubType { get; set; }
        public string OrgTransactionId { get; set; }
        public string OrgMessageId { get; set; }
        public string CardNumber { get; set; }
        public string CardExpiryDate { get; set; }
        public string MobRegFormat { get; set; }
        public UpiPayerDetails PayerDetails { get; set; }
        public UpiDeviceDetails PayerDeviceDetails { get; set; }
        public UpiPayerAccountDetails PayerAccountDetails { get; set; }
        public UpiMandateRequest MandateReq { get; set; }
        public UpiMandateTxn MandateTxn { get; set; }

        /// <summary>
        /// Each entry carries only Type, SubType and one encrypted string, without the code, ki or
        /// hmac fields of UpiCredDetails.
        /// </summary>
        public List<UpiCredDetailsMandate> CredDetails { get; set; }
        public List<UpiCredDetails> NewCredDetails { get; set; }
        public List<UpiPayeeDetails> PayeeDetails { get; set; }
        public string Amount { get; set; }
		public string MinAmount { get; set; }
		public bool IsCollectAccepted { get; set; }
		public bool IsPreApproved { get; set; }
		public string ReferenceUrl { get; set; }
	}
}
