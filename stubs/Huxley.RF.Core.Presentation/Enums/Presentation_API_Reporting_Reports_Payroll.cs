// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll
{
    public enum SuperannuationPaymentsType
    {
        All,
        PayLiabilities,
        PaySuperannuation,
        // The superannuation payment reports default and reset to Both, BothPaid and Current, and
        // their payment type combo resets to All; all four are the combo's All.
        Current = All,
        BothPaid = All,
        Both = All,
    }
}
