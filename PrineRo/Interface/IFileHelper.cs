/*
 * Maps a file name to a local file path string.
 */
namespace PrineRo.Interface
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);

      
    }
}
