namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    /// <summary>
    /// Summary:  This interface defines the properties required to specify the filter but doesn't specify 
    ///           what each property means other than being a subset filter.  In the case of 
    ///           ISalesPersonSaleFilterProperties, the SalesPersonFilters is the set of sales people to include.
    /// </summary>
    public interface ICustomerSaleFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Customer card ids to include.
        /// </summary>
        IEnumerable<int> CardFilters { get; set; }
        IEnumerable<int> CurrencyFilters { get; set; }
        /// <summary>
        /// Read-only and derived by the implementation, for example from one selected card or one
        /// selected currency.
        /// </summary>
        bool IsSingleCurrencyOrSingleCard { get; }
        /// <summary>
        /// When true, amounts are taken in each transaction's own currency.
        /// </summary>
        bool IsUsingOriginalCurrency { get; set; }
    }
}
