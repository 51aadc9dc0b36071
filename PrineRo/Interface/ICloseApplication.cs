/*
 * Two calls: one closes the application, the other the process.
 */
namespace PrineRo.Interface
{
    public interface ICloseApplication
    {
        void closeApplication();
        void closeProcess();
    }
}
