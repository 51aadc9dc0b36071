/*
 * Saves bytes under a name, saves text as a QR image asynchronously, deletes a directory, and
 * returns a signature for QR data.
 */
using System.Threading.Tasks;

namespace PrineRo.Interface
{
   public interface IFileUtility
    {
        string SaveFile(string fileName, byte[] fileStream);

       Task< string> SaveQRAsImage(string text);
       void DeleteDirectory();

        string GetSignaturewithKey(string qrData);
       
    }
}
