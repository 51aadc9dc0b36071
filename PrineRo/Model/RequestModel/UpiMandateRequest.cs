/*
 * Holds a mandate's validity window as start and end strings, plus umn, IFSC and acNum, with no
 * date checks.
 */
namespace PrineRo.Model.RequestModel
{
    public class UpiMandateRequest
    {
        public Validity Validity { get; set; }
        public string umn { get; set; }
        public string IFSC { get; set; }
        public string acNum { get; set; }
    }

    public class Validity
    {
          public string start { get; set; }
	public string end { get; set; }
    }
}
