// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales
{
    public enum SaleReportStatus
    {
        Unprinted,
        PreviouslyPrinted,
        DoNotPrint,
        All,
        NotPaid,
        PartPaid,
        FullyPaid,
        Open,
        Order,
        Invoice,
        Quote,
        OnlyOrders,
        OnlyQuotes,
        Invoiced,
        CustomerQuote,
        CustomerOrder,
        InvoiceNotApplied,
        InvoiceNotYetSent,
        InvoiceSent,
        InvoicePaid,
        PartiallyCompleted,
        Completed,
        BackOrdered,
        Quotation,
        Unpaid,
        Paid,
        Credit,
        Closed,
        // Referral Source Summary defaults and resets its filter to Both, and Sales Register Detail
        // resets its ribbon to OrderQuoteExceptBackOrderInvoice; both are the status combo's All.
        Both = All,
        OrderQuoteExceptBackOrderInvoice = All,
    }

    public enum SaleStatus
    {
        // The Sales Register Detail filter casts the chosen SaleReportStatus to SaleStatus, so
        // Order and Quote carry their SaleReportStatus numbers; PartialOrder, which has no
        // counterpart, takes a number past them all.
        Order = (int)SaleReportStatus.Order,
        PartialOrder = (int)SaleReportStatus.Closed + 1,
        Quote = (int)SaleReportStatus.Quote,
    }
}
