namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using System.Collections.Generic;

    /// <summary>
    /// Summary:  This interface defines the properties required to specify the filter but doesn't specify 
    ///           what each property means other than being a subset filter.  In the case of 
    ///           ISalesPersonSaleFilterProperties, the SalesPersonFilters is the set of sales people to include.
    /// </summary>
    public interface ISalesInvoiceTransactionsFilterProperties : IReportFilterProperties
    {
        SalesInvoiceTransactionsFilterGroup SaleFilterGroup { get; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
        /// <summary>
        /// Category ids to include; this interface uses Selected names in place of the Filters
        /// suffix used elsewhere.
        /// </summary>
        IEnumerable<int> SelectedCategory { get; set; }
        IEnumerable<int> SelectedCards { get; set; }
        /// <summary>
        /// Null stands for no source journal being selected.
        /// </summary>
        int? SelectedSourceJournal { get; set; }
        /// <summary>
        /// Invoice ids to include, kept apart from the card ids above.
        /// </summary>
        IEnumerable<int> SelectedInvoices { get; set; }
    }
}
