/*
 * Shapes a blocked-list reply: a response code and message plus a list of children, each pairing a
 * serial number and mobile number with a blocked virtual address.
 */
using System.Collections.Generic;

namespace PrineRo.Model
{
    public class MainResponseBlockList_Child
    {
        public string SerialNumber { get; set; }
        public string MobileNumber { get; set; }
        public string BlockedVirtualAddress { get; set; }
    }

    public class MainResponseBlockList
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<MainResponseBlockList_Child> Response { get; set; }
    }
}
