// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll
{
    public enum SuperannuationPaymentsType
    {
        All,
        PayLiabilities,
        PaySuperannuation,
        Current,
        BothPaid,
        Both,
    }
}
