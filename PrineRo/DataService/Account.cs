/*
 * Holds one account record as plain read-write properties, with credsAllowed nesting a single
 * CredsAllowed object; every string member starts as null.
 */
namespace PrineRo.DataService
{
    public class Account
    {
        public string accType { get; set; }
        public string mbeba { get; set; }
        public string accRefNumber { get; set; }
        public string maskedAccNumber { get; set; }
        public string ifsc { get; set; }
        public object mmid { get; set; }
        public string name { get; set; }
        public string aeba { get; set; }
        public CredsAllowed credsAllowed { get; set; }
    }
}
