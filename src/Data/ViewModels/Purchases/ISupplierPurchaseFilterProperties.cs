namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    /// <summary>
    /// Summary:  This interface defines the properties required to specify the filter but doesn't specify 
    ///           what each property means other than being a subset filter.  In the case of 
    ///           ISalesPersonSaleFilterProperties, the SalesPersonFilters is the set of sales people to include.
    /// </summary>
    public interface ISupplierPurchaseFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Supplier ids to include; this set is separate from the currency ids below.
        /// </summary>
        IEnumerable<int> SupplierFilters { get; set; }
        /// <summary>
        /// When true, amounts are taken in the currency of each transaction instead of a single
        /// reporting currency.
        /// </summary>
        bool IsUsingOriginalCurrency { get; set; }
        /// <summary>
        /// Currency ids to include, which only matter alongside original currency reporting.
        /// </summary>
        IEnumerable<int> CurrencyFilters { get; set; }
    }
}
