/*
 * Shares plain text, a file with a title and message, or a link. Optional arguments default to
 * null.
 */
using System.Threading.Tasks;

namespace PrineRo.Interface
{
    public interface IIShare
    {
        Task Share(string text, string title = null);

        Task Share(string title, string message, string filePath);

        Task ShareLink(string url, string message = null, string title = null);
    }
}
