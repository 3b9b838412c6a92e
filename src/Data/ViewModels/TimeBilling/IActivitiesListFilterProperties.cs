namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    /// <summary>
    /// Summary:  This interface defines the properties required to specify the filter but doesn't specify 
    ///           what each property means other than being a subset filter.  In the case of 
    ///           ISalesPersonSaleFilterProperties, the SalesPersonFilters is the set of sales people to include.
    /// </summary>
    public interface IActivitiesListFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Activity ids to include.
        /// </summary>
        IEnumerable<int> ActivitiesFilter { get; set; }
    }
}
