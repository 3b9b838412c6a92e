/*
 * Adds a settable string Identifier and settable integer card ids to the common filter properties,
 * along with a get-only card filter group.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using System.Collections.Generic;

    public interface ISupplierLedgerFilterProperties : IReportFilterProperties
    {
        string Identifier { get; set; }

        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
    }
}
