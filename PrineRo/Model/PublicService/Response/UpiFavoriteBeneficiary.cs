/*
 * Shapes a reply of response code, message and a list of UpiFavoriteBeneficiaryDetails entries.
 */
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiFavoriteBeneficiary
    {
        public string ResponseCode { get; set; }
		public string ResponseMessage { get; set; }
		public List<UpiFavoriteBeneficiaryDetails> Response { get; set; }
	}
}
