// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.

namespace VALNEVIK.Huxley.API
{
    public enum SourceJournalType
    {
        General,
        Sales,
        Purchases,
        CashDisbursements,
        CashReceipts,
        Inventory,
        AllJournals,
        All,
        CashPayments,
        SalesInvoice,
        CashReceipt,
        Processing,
        EFT,
        AccountingFormsAndSystemSetup,
    }
}
