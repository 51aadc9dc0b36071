/*
 * Shapes a question-and-answer list reply: a response code and message, then a list of entries,
 * each holding serial number, section, question and answer text.
 */
using System.Collections.Generic;

namespace PrineRo.Model
{
    public class FAQRequest
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<FaqData> Response { get; set; }
    }

    public class FaqData
    {
        public string SerialNumber { get; set; }
        public string SectionName { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
