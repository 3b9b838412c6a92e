/*
 * Pairs a purchase-analysis mode with its display text; ToString returns that text so the combo
 * box displays it.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public class ItemAnalysePurchasesModeFilterItem
    {
        public ItemAnalysePurchasesMode Mode;
        public string ItemAnalysePurchasesModeString;

        public override string ToString()
        {
            return ItemAnalysePurchasesModeString;
        }
    }
}
