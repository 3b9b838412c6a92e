// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public enum SalePurchaseReportStatus
    {
        // The status combo casts SaleReportStatus and PurchaseReportStatus to this enum and matches
        // them by number, so the shared statuses keep their order and numbers.
        Unprinted,
        PreviouslyPrinted,
        DoNotPrint,
        All,
        NotPaid,
        PartPaid,
        FullyPaid,
        Any,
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
        // Job Exceptions (invoice) resets its filter to DisplayAll and its ribbon to
        // AllPaymentStatus; both are the status combo's All.
        DisplayAll = All,
        AllPaymentStatus = All,
    }

    public enum ReportCardType
    {
        // The sales drill-downs cast it to CardType.
        Customer = (int)VALNEVIK.Huxley.API.Entities.CardType.Customer,
    }
}
