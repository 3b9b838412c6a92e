// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases
{
    public enum PurchaseReportStatus
    {
        Unprinted,
        PreviouslyPrinted,
        DoNotPrint,
        All,
        NotPaid,
        PartPaid,
        FullyPaid,
        Outstanding,
        PartiallyPaid,
        Closed,
        Orders,
        Quotes,
        CurrentTransactions,
        CashPurchases,
        CreditPurchases,
        AllOpenPurchases,
        ClosedPurchases,
        PurchaseOrders,
        BackOrderAndUnfilled,
        EstimateOrder,
        EstimateReturn,
        ProposeOrder,
        Order,
        Quote,
        Open,
        AllBills,
        Debit,
        Uninvoice,
        Transferred,
        PartialTransferred,
        ReconciledActive,
        UnReconciledActive,
        ServiceActive,
        PurchaseOrder,
        Completed,
        Ordered,
        Quoted,
        Partial,
        UnPaid,
        // Item Purchases resets its status to AllPurchases and the Purchase Register Detail title
        // reads it; both are the status combo's All.
        AllPurchases = All,
    }

    public enum TransactionStatus
    {
        Open,
        BackOrder,
        UnfilledOrder,
    }
}
