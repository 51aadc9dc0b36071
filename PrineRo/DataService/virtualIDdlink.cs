/*
 * Pairs a virtualId with a mobileNo, both strings.
 */
namespace PrineRo.DataService
{
    public class virtualIDdlink
    {
        public string virtualId { get; set; }
        public string mobileNo { get; set; }
    }
}
