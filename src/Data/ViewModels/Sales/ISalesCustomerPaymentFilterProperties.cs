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
    public interface ISalesCustomerPaymentFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Identifier text, kept apart from the card id set.
        /// </summary>
        string Identifier { get; set; }
        SalesCustomerPaymentFilterGroup SaleFilterGroup { get; }
        /// <summary>
        /// When true, amounts are taken in each transaction's own currency.
        /// </summary>
        bool IsUsingOriginalCurrency { get; set; }

        /// <summary>
        /// Customer card ids to include.
        /// </summary>
        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
    }
}
