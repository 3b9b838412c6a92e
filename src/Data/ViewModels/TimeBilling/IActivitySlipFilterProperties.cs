/*
 * Adds settable integer employee and activity id sets, an activity type and a slip status to the
 * common filter properties; both enum types come from the presentation time billing reports
 * namespace.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;

    public interface IActivitySlipFilterProperties : IReportFilterProperties 
    {
        IEnumerable<int> EmployeesFilter { get; set; }
        IEnumerable<int> ActivitiesFilter { get; set; }
        ActivityType ActivityType { get; set; }
        SlipStatus SlipStatus { get; set; }
    }
}
