/*
 * Extends the common report filter properties with settable values (a purchase status, an
 * original-currency flag, integer card ids and an integer item receipt status) and two get-only
 * filter group objects that callers can read but not replace.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using System.Collections.Generic;

    public interface IPurchaseRegisterDetailFilterProperties : IReportFilterProperties
    {
        PurchaseReportStatus PurchaseStatusFilter { get; set; }
        PurchasesFilterGroup PurchaseFilterGroup { get; }
        bool IsUsingOriginalCurrency { get; set; }

        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
        int ItemReceiptStatusFilter { get; set; }
    }
}
