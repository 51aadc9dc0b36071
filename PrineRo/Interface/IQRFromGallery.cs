/*
 * Reads QR data, as a string, from the image at a path.
 */
namespace PrineRo.Interface
{
    public interface IQRFromGallery
    {
        string GetQRData(string path);
    }
}
