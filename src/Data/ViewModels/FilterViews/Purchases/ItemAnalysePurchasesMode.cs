/*
 * Purchase analysis measure; DollarsBought is zero and therefore the default value.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public enum ItemAnalysePurchasesMode
    {
        DollarsBought = 0,
        UnitsBought
    }
}
