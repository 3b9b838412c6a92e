// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling
{
    public enum ActivityType
    {
        None,
        All,
        Time,
        Other,
        AllActivities,
        Both,
        TimeEntry,
        Timesheet,
        Job,
        // The activity slip filter's "any type" value is the combo's All item.
        ActivitySlipActivityType = All,
        // The hourly type under the reports' other names: the combo gives Time, and the filters
        // keep the rows of type Time for it.
        Activity = Time,
        Hour = Time,
        Slip = Time,
        Hourly = Time,
        Hours = Time,
        StaffActivity = Time,
        // The customer slip filter's "no filter" value is the combo's All item, which its ribbon
        // resets to.
        Customer = All,
    }

    public enum SubtotalBy
    {
        None,
        Total,
        Customer,
        Employee,
        NonInvoice,
        Supplier,
        Unspecified,
        Activity,
        Date,
        ByEmployee,
        ByJob,
        ByCategory,
        ByTask,
        Job,
        Estimatedhours,
        Group,
        SlipType,
        Default,
        Staff,
        JobName,
        CustomerCardID,
        EmployeeCardID,
        // The activity slip ribbon gives NoSubtotal when its box is unticked, and the summary view
        // hides its subtotals for Total, the combo's item for no subtotal.
        NoSubtotal = Total,
    }

    public enum ActivityStatus
    {
        None,
        All,
        Current,
        NotCurrent,
        Invoiced,
        FinishEstimate,
        Activity,
        Open,
        Valid,
        Active,
        Posted,
    }

    public enum SlipStatus
    {
        Completed,
        InProgress,
        Both,
        UnbilledOnly,
        Runsheet,
        All,
        Unpaid,
        PartlyPaidOrChargedFull,
        AllSlips,
        FullyPaid,
        NotFullyPaid,
    }

    public enum PayFrequency
    {
        None,
        All,
        Daily,
        Weekly,
        Fortnightly,
        SemiMonthly,
        Monthly,
        Yearly,
    }

    public enum ProcessedStatus
    {
        Both,
        Processed,
        Unprocessed,
        // The unprocessed activity slips filter's "no filter" value is the combo's Both item.
        All = Both,
        // The unprocessed timesheets ribbon resets to the combo's Both item, as its filter does.
        NotProcessed = Both,
    }
}
