// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs
{
    public enum ReimburseStatus
    {
        Excluded,
        IncludeFutureAndReimbursible,
        All,
        ALL,
        REIMBURSED,
        Invoiced,
        Reimbursed,
        ToBeReimbursed,
        Pending,
    }
}
