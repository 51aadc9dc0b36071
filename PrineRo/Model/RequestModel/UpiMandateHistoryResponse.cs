/*
 * Shapes a mandate history reply: response code and message plus a list of UpiMandateList entries,
 * each a flat set of string fields covering dates, both parties' names, addresses and account
 * numbers, amount, UMN, status and frequency.
 */
using System.Collections.Generic;

namespace PrineRo.Model.RequestModel
{
	public class UpiMandateHistoryResponse
	{
		public string ResponseCode { get; set; }

		public string ResponseMessage { get; set; }

		public List<UpiMandateList> Response { get; set; }
	}

	/// <summary>
	/// Every field is a string, amount and dates included, so sorting or totalling needs parsing
	/// first; the Fin and PayeePayer fields are separate properties from the payer and payee
	/// fields, and setting one updates no other.
	/// </summary>
	public class UpiMandateList
	{
		public string TransactionId { get; set; }
		public string StartDate { get; set; }
		public string EndDate { get; set; }
		public string PayeeName { get; set; }
		public string PayeeAddress { get; set; } 
		public string Amount { get; set; }

		public string UMN { get; set; }
		public string Remarks { get; set; }
		public string CreatedOn { get; set; }

		public string Status { get; set; }

		public string Frequency { get; set; }
		public string PayerAccountNumber { get; set; }
		public string PayeeAccountNumber { get; set; }
		public string PayerAddress { get; set; }
		public string PayerName { get; set; }

		public string FinTransactionStatus { get; set; }
		public string FinTextColor { get; set; }
		public string PayeePayerName { get; set; }
		public string PayeePayerAddress { get; set; }
		public string FinSentReceiveText { get; set; }
		public string Creds { get; set; }
		public string CustomerRefNumber { get; set; }
		public string PayeeType { get; set; }

		public string ShareToPayee { get; set; }

		public string MerchantRefId { get; set; }
		

	}
}
