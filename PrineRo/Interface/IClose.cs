/*
 * Single-method contract for clearing an intent named by a string.
 */
namespace PrineRo.Interface
{
    public interface IClose
    {
        void ClearIntent(string s);
    }
}
