// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs
{
    public enum ReimburseStatus
    {
        Excluded,
        IncludeFutureAndReimbursible,
        REIMBURSED,
        Reimbursed,
        ToBeReimbursed,
        Pending,
        // The filters' reset values are the combo's default item Excluded, which the ribbons'
        // Reset selects (All is stored back as the customer filter's Invoiced).
        ALL = Excluded,
        All = Excluded,
        Invoiced = Excluded,
    }
}
