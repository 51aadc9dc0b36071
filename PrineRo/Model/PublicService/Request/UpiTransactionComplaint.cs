/*
 * Complaint fields with lower-case property names and no JSON attributes, so serialized keys keep
 * exactly these spellings.
 */
namespace PrineRo.Model.PublicService.Request
{
    public class UpiTransactionComplaint
    {
        public string initiationMode { get; set; }
        public string purpose { get; set; }
        public string subType { get; set; }
        public string reqAdjFlag { get; set; }
        public string reqAdjCode { get; set; }
        public string reqAdjAmount { get; set; }

        public UpiTransactionComplaint() { }

    }

}
