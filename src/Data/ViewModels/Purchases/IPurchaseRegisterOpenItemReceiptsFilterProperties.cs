/*
 * Same shape as the purchase register detail filter without its two status fields: an
 * original-currency flag, settable card ids, and get-only purchase and card filter groups.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using System.Collections.Generic;

    public interface IPurchaseRegisterOpenItemReceiptsFilterProperties : IReportFilterProperties
    {
        PurchasesFilterGroup PurchaseFilterGroup { get; }
        bool IsUsingOriginalCurrency { get; set; }

        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
    }
}
