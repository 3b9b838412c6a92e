namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    /// <summary>
    /// Summary:  This interface defines the properties required to specify the filter but doesn't specify 
    ///           what each property means other than being a subset filter.  In the case of 
    ///           ISalesPersonSaleFilterProperties, the SalesPersonFilters is the set of sales people to include.
    /// </summary>
    public interface ISalesPersonSaleFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Sales person ids to include.
        /// </summary>
        IEnumerable<int> SalesPersonFilters { get; set; }
        /// <summary>
        /// Read-only and worked out by the implementation from the current selection.
        /// </summary>
        bool IsSingleCurrency { get; }
        /// <summary>
        /// When true, amounts are taken in each transaction's own currency.
        /// </summary>
        bool IsUsingOriginalCurrency { get; set; }
    }
}
