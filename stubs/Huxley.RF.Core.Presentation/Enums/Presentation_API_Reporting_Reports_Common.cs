// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public enum SalePurchaseReportStatus
    {
        All,
        Unprinted,
        PreviouslyPrinted,
        DoNotPrint,
        NotPaid,
        PartPaid,
        FullyPaid,
        AllPaymentStatus,
        Any,
        DisplayAll,
        Complete,
        Incomplete,
        Recurring,
        Invoice,
        Quote,
        Sale,
        Prepayment,
        Prepayment_Non_Post_Dated,
        SaleOrder,
        SaleQuote,
    }

    public enum ReportCardType
    {
        Customer,
    }
}
