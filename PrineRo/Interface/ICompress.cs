/*
 * Resizes the bitmap at a file path to the given width and height.
 */
namespace PrineRo.Interface
{
    public interface ICompress
    {
        string LoadAndResizeBitmap(string FilePath, int width, int height);
    }
}
