/*
 * Sales counterpart of the purchase register detail filter, without its receipt status: a settable
 * sale status, an original-currency switch and integer card ids, plus get-only sale and card
 * filter groups.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public interface ISalesRegisterDetailFilterProperties : IReportFilterProperties
    {
        SaleReportStatus SaleStatusFilter { get; set; }
        SalesFilterGroup SaleFilterGroup { get; }
        bool IsUsingOriginalCurrency { get; set; }

        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
    }
}
