/*
 * Asynchronously turns an image file path into a byte array.
 */
using System.Threading.Tasks;

namespace PrineRo.Helpers
{
    public interface IXCrossCropImage
    {
        Task<byte[]> CropImageFromOriginalToBytes(string filePath);
       
    }
}
