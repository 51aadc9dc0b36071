/*
 * Response carrying a code, a message and a list of security questions, each an integer Id with
 * its question text.
 */
using System.Collections.Generic;

namespace PrineRo.Model.PublicService.Response
{
    public class UpiSecurityQuestionResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<UpiSecurityQuestions> Response { get; set; }
    }

    public class UpiSecurityQuestions
    {
        public int Id { get; set; }
        public string Question { get; set; }
    }
}
