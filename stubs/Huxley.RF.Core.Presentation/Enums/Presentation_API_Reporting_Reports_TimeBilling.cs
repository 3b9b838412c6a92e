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
        ActivitySlipActivityType,
        Activity,
        Customer,
        Hour,
        Slip,
        Hourly,
        Hours,
        Both,
        TimeEntry,
        Timesheet,
        Job,
        StaffActivity,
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
        NoSubtotal,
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
        NotProcessed,
        All,
    }
}
