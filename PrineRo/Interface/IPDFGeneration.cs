/*
 * Builds a PDF from two streams plus a virtualId and virtualName. It also saves or shares a QR
 * image made from a URL.
 */
namespace PrineRo.Interface
{
    public interface IPDFGeneration
    {
        void GeneratePDF(System.IO.Stream str, System.IO.Stream strnew,string virtualId,string virtualName);
        System.Threading.Tasks.Task<string> SaveQRAsImage(string url);
        System.Threading.Tasks.Task<string> SaveQRAsImageNew(string url);
        void ShareQRAsImageNew(string url);

    }
}
