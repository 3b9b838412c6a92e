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
    public interface IAnalyseSalesBaseFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Identifier text, kept apart from the card id set.
        /// </summary>
        string Identifier { get; set; }
        /// <summary>
        /// When false, cards with a zero balance are left out.
        /// </summary>
        bool IncludeZeroBalance { get; set; }
        
        /// <summary>
        /// Card ids to include; the two groups below are read-only and come from the
        /// implementation.
        /// </summary>
        IEnumerable<int> CardFilters { get; set; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }
        AnalyseSalesBaseFilterGroup SaleFilterGroup { get; }
    }

}
