/*
 * Has the same members as the supplier ledger filter: a settable Identifier string, settable
 * integer card ids and a get-only card filter group.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using System.Collections.Generic;

    public interface ISupplierPaymentsFilterProperties : IReportFilterProperties
    {
        string Identifier { get; set; }

        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
    }
}
