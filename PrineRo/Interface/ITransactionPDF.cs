/*
 * Generates a PDF from an UpiTransactionHistory and a stream, returning a string; also opens a
 * PDF.
 */
using PrineRo.Model.PublicService.Response;

namespace PrineRo.Interface
{
    public interface ITransactionPDF
    {
        string GeneratePDF(UpiTransactionHistory Data, System.IO.Stream str);
        void OpenPdf(string Data);
    }
}
