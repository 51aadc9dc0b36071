/*
 * Two GeneratePDF overloads over strings that return a string, plus opening a PDF.
 */
namespace PrineRo.Interface
{
    public interface PDFGeneration
    {
        string GeneratePDF(string Data,string str);
        string GeneratePDF(string Data, string str,string str1);
        void OpenPdf(string Data);
    }
}
