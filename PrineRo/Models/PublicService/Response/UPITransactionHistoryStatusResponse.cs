/*
 * Internal reply shape of response code, message and one transaction status string.
 */
namespace PrineRo.Models.PublicService.Response
{
    class UPITransactionHistoryStatusResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string ALBERIXTxnStatus { get; set; }
    }
}
