/*
 * Shapes a reply of response code, message and a list of UpiRegisteredAccounts entries.
 */
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiGetRegisteredAccountsResponse
    {
        public string ResponseCode { get; set; }
		public string ResponseMessage { get; set; }
		public List<UpiRegisteredAccounts> Response { get; set; }

	}
}
