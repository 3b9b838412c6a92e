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
        OrderQuoteExceptBackOrderInvoice,
        Both,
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
