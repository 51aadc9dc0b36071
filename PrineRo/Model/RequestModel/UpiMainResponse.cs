/*
 * Serves as one broad reply shape: beside code and message it has slots for a text payload,
 * suggestion and URL lists, and approval, reference, transaction, customer reference and VmnNumber
 * values, any of which stays null if not filled.
 */
using System.Collections.Generic;

namespace PrineRo.Model.RequestModel
{
    public class UpiMainResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string Response { get; set; }
        public List<string> Suggestions { get; set; }
        public List<string> AddUrlList { get; set; }
        public string ApprovalNumber { get; set; }
        public string ReferenceId { get; set; }
        public string TransactionId { get; set; }
        public string CustomerRefNo { get; set; }
		public string VmnNumber { get; set; }

	}
}
