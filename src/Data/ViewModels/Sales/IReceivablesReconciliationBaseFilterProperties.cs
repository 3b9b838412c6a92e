/*
 * Matches the receivables base filter, except that ShowOriginatingCurrency and settable integer
 * CurrencyFilters take the place of IsUsingOriginalCurrency; the rest is an Identifier, two
 * switches, card ids and a get-only card filter group.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using System.Collections.Generic;

    public interface IReceivablesReconciliationBaseFilterProperties : IReportFilterProperties
    {
        string Identifier { get; set; }
        bool UseInvoiceTerms { get; set; }
        bool IncludeZeroBalance { get; set; }

        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
        bool ShowOriginatingCurrency { get; set; }
        IEnumerable<int> CurrencyFilters { get; set; }
    }
}
