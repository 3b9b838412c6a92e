/*
 * Three grouping choices; they have no explicit values, so they number 0, 1 and 2 in declaration
 * order.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

    public enum ItemGroupBy
    {
        Item,
        Location,
        OnlyItem,
    }
}
