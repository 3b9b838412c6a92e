namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;

    /// <summary>
    /// Summary:  This interface defines the properties required to specify the filter but doesn't specify 
    ///           what each property means other than being a subset filter.  In the case of 
    ///           ISalesPersonSaleFilterProperties, the SalesPersonFilters is the set of sales people to include.
    /// </summary>
    public interface IActivityLogFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Employee and supplier card ids to include, held in one set.
        /// </summary>
        IEnumerable<int> EmployeeSuppliersFilters { get; set; }
        /// <summary>
        /// Activity type and status narrow the log beyond the card set.
        /// </summary>
        ActivityType ActivityType { get; set; }
        ActivityStatus ActivityStatus { get; set; }
    }
}
