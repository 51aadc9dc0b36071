/*
 * One credential entry: type and subType labels plus a BalData payload.
 */
namespace PrineRo.DataService
{
    public class CredJson
    {
        public string type { get; set; }
        public string subType { get; set; }
        public BalData data { get; set; }
    }
}
