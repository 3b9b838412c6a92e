/*
 * Same three members as the purchases ItemGroupBy, numbered 0, 1 and 2 by declaration order.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;

    public enum ItemGroupBy
    {
        Item,
        Location,
        OnlyItem,
    }
}
