/*
 * Response holding a code, a message and a list of pending collect requests, each naming payer and
 * payee by address and name, with amount, note and expiry.
 */
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiPendingCollectRequestsResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<UpiPendingCollectRequestsResponseDetails> Response { get; set; }
    }

    public class UpiPendingCollectRequestsResponseDetails
    {
        public string TransactionId { get; set; }
        public string MessageId { get; set; }
        public string CustomerRefId { get; set; }
        public string PayerAddress { get; set; }
        public string PayerName { get; set; }
        public string PayeeAddress { get; set; }
        public string PayeeName { get; set; }
        /// <summary>
        /// Expiry and amount arrive as strings and are not parsed here.
        /// </summary>
        public string ExpireOn { get; set; }
        public string Amount { get; set; }
        public string Note { get; set; }
        public string MerchantRefId { get; set; }
    }
}
