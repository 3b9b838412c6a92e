// Stand-in for the host's UI model facades (VALNEVIK.Huxley.UI.Model.Facades.*): the search filter of the find
// transactions window and the UI business-event types the module maps to host windows.
using System;

namespace VALNEVIK.Huxley.UI.Model.Facades.FindTransactions
{
    /// <summary>Search criteria the find transactions window opens with.</summary>
    public class FindTransactionsSearchFilter
    {
        public int? AccountID { get; set; }

        public int? CardID { get; set; }

        public int? JobID { get; set; }

        public int? InvoiceID { get; set; }

        public int? BillID { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public int? CategoryID { get; set; }

        public int? PayrollCategoryID { get; set; }

        public int? PurchaseOrderID { get; set; }

        public int? SaleOrderID { get; set; }

        public JobSearchTypes JobSearchType { get; set; }
    }
}

namespace VALNEVIK.Huxley.UI.Model.Facades.Events
{
    public class UICashPaymentEvent
    {
    }

    public class UICashReceiptEvent
    {
    }

    public class UISaleEvent
    {
    }

    public class UIGeneralAccountingEvent
    {
    }

    public class UIPayRefundEvent
    {
    }

    public class UISettleSaleReturnEvent
    {
    }

    public class UISettlePurchaseReturnEvent
    {
    }

    public class UIReceiveRefundEvent
    {
    }

    public class UIReceivePaymentEvent
    {
    }

    public class UIPayBillEvent
    {
    }

    public class UIPurchaseEvent
    {
    }

    public class UIPurchaseOrder
    {
    }
}

namespace VALNEVIK.Huxley.UI.Model.Facades.InventoryItems.Events
{
    public class UIInventoryAdjustmentEvent
    {
    }

    public class UIBuildItem
    {
    }
}

namespace VALNEVIK.Huxley.UI.Model.Facades.Accounts
{
    public class UITransferMoney
    {
    }
}

namespace VALNEVIK.Huxley.UI.Model.Facades.Payroll
{
    public class UIPaySuperannuationEvent
    {
    }

    public class UIPayLiabilityEvent
    {
    }
}

namespace VALNEVIK.Huxley.UI.Model.Facades.Payroll.ProcessPayroll
{
    public class UIEmployeePaymentEvent
    {
    }
}
