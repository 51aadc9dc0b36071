/*
 * Three mobile registration formats, FORMAT0 to FORMAT2, valued 0 to 2.
 */
namespace PrineRo.Model.RequestModel
{
    public enum UpiMobileRegestrationFormat
    {
        FORMAT0,
        FORMAT1,
        FORMAT2,

    }
}
