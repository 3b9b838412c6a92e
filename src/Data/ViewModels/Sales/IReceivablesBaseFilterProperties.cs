namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using System.Collections.Generic;

    /// <summary>
    /// Summary:  This interface defines the properties required to specify the filter but doesn't specify
    ///           what each property means other than being a subset filter.  In the case of <br />
    ///           IReceivablesBaseFilterProperties, the CardFilters is the set of cards to include.
    /// </summary>
    public interface IReceivablesBaseFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Gets or sets the identifier for a specific customer or customers.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        string Identifier { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the overdue status is based on payment terms instead of invoice terms.
        /// </summary>
        bool UseInvoiceTerms { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that user wants to show/hide zero balance customer.
        /// </summary>
        bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Gets or sets the collection of card ids to be included in the filter.
        /// </summary>
        IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// Gets the filter group.
        /// </summary>
        /// <value>
        /// The filter group.
        /// </value>
        CardSummaryCardFilterGroup CardFilterGroup { get; }
        /// <summary>
        /// When true, balances are taken in each transaction's original currency, not in one
        /// reporting currency.
        /// </summary>
        bool IsUsingOriginalCurrency { get; set; }
    }
}
