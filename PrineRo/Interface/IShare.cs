/*
 * Asynchronously shares QR data with a subject and message, or a picture by data and id.
 */
using System.Threading.Tasks;
namespace PrineRo.Interface
{
   public interface IShare
    {
        Task<string> ShareQR(string subject, string message, string data);
        Task<string> PicShare(string data,string id);
    }
}
