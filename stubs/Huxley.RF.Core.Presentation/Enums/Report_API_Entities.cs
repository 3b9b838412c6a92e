// Stand-in for the host's enumerations in VALNEVIK.Huxley.Report.API.Entities.

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public enum SaleReportStatus
    {
        Item,
        Charge,
        Payment,
        Order,
        Quote,
        Invoice,
        OpenInvoiceLinkedToJob,
        CashInvoice,
        InvoiceOrder,
        Voided,
        Released,
        Unreleased,
        Uninvoiced,
        Open,
        Sale,
        ActiveOrder,
        ActiveQuote,
    }

    public enum AnalyseSalesCategory
    {
    }
}
