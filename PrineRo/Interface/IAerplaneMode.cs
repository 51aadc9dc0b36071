/*
 * Reports as a boolean whether the device's airplane mode is on.
 */
namespace PrineRo.Interface
{
    public interface IAerplaneMode
    {
        bool IsAirplaneModeOn();
    }
}
