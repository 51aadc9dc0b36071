/*
 * Shapes an address-check reply: response code, message and a list of suggestion strings.
 */
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiCheckVPAResponse
    {
        public string ResponseCode { get; set; }
		public string ResponseMessage { get; set; }
		public List<string> Suggestions { get; set; }		
	}
}
