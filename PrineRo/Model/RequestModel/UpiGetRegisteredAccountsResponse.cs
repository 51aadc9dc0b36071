/*
 * Duplicates the PublicService.Response type of the same name; the two are separate types, and
 * neither can be assigned to the other.
 */
using PrineRo.Model.PublicService.Response;
using System.Collections.Generic;

namespace PrineRo.Model.RequestModel
{
    public class UpiGetRegisteredAccountsResponse
    {
        public string ResponseCode { get; set; }
		public string ResponseMessage { get; set; }
		public List<UpiRegisteredAccounts> Response { get; set; }
	}
}
