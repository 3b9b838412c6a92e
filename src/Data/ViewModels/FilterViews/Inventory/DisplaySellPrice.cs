/*
 * Sell price display choices; AsRecorded is zero, so it is the default.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public enum DisplaySellPrice
    {
        AsRecorded = 0,
        TaxInclusive,
        TaxExclusive
    }
}
