/*
 * Two history criteria: Datewise is 0 and Amountwise is 1.
 */
namespace PrineRo.Model.PublicService.Request
{
    public enum HistoryBy
    {
        Datewise,
        Amountwise,

    }
}
