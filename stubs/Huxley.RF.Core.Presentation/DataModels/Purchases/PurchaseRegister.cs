// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases).
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases
{
    public class RFPurchaseRegisterDetailDataModel : RFDataModel
    {
        public decimal AppliedAmount { get; set; }
        public decimal AppliedAmountForeign { get; set; }
        public decimal BalanceDue { get; set; }
        public decimal BalanceDueForeign { get; set; }
        public int CardId { get; set; }
        public string Category { get; set; }
        public int CategoryId { get; set; }
        public string Comment { get; set; }
        public DateTime? DateClosed { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public decimal DebitAmount { get; set; }
        public decimal DebitAmountForeign { get; set; }
        public decimal ExchangeRate { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public decimal Freight { get; set; }
        public decimal FreightForeign { get; set; }
        public string Layout { get; set; }
        public string Memo { get; set; }
        public decimal PurchaseAmount { get; set; }
        public decimal PurchaseAmountForeign { get; set; }
        public string PurchaseNo { get; set; }
        public int RecordId { get; set; }
        public string ShippingMethod { get; set; }
        public int ShippingMethodId { get; set; }
        public PurchaseReportStatus Status { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public string SupplierInvoiceNo { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxAmountForeign { get; set; }
        public string TaxIdNumber { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalAmountForeign { get; set; }
        public string ViewAppliedAmount { get; set; }
        public string ViewBalanceDue { get; set; }
        public string ViewCurrency { get; set; }
        public string ViewDebitAmount { get; set; }
        public string ViewFreight { get; set; }
        public string ViewIsItemReceived { get; set; }
        public string ViewPurchaseAmount { get; set; }
        public string ViewTaxAmount { get; set; }
        public string ViewTotalAmount { get; set; }
    }

    public class RFPurchaseRegisterOpenItemReceiptsDataModel : RFDataModel
    {
        public int CardId { get; set; }
        public int? CategoryId { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public int ItemId { get; set; }
        public RFItemSummaryDataModel ItemSummary { get; set; }
        public string LineDescription { get; set; }
        public string Memo { get; set; }
        public decimal OrderedQuantity { get; set; }
        public decimal Price { get; set; }
        public decimal PriceForeign { get; set; }
        public string PurchaseNo { get; set; }
        public decimal ReceivedQuantity { get; set; }
        public decimal ReceivedValue { get; set; }
        public decimal ReceivedValueForeign { get; set; }
        public int RecordId { get; set; }
        public int? ShippingMethodId { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public string SupplierInvoiceNo { get; set; }
        public string ViewCurrency { get; set; }
        public string ViewPrice { get; set; }
        public string ViewReceivedValue { get; set; }
    }

    public class RFPurchaseBillTransactionsDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public RFAddressDataModel BillingAddress { get; set; }
        public RFPurchaseBillTransactionParentDataModel BillTransactionsGroup { get; set; }
        public int BusEventId { get; set; }
        public RFCardDataModel Card { get; set; }
        public string Category { get; set; }
        public int? CategoryId { get; set; }
        public decimal? Charges { get; set; }
        public string ChargesString { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public string JournalType { get; set; }
        public string LineNumber { get; set; }
        public string Memo { get; set; }
        public decimal? Payments { get; set; }
        public string PaymentsString { get; set; }
        public DateTime? PromisedDate { get; set; }
        public decimal PurchaseAmount { get; set; }
        public string PurchaseNo { get; set; }
        public int? ShippingMethodId { get; set; }
        public string Source { get; set; }
        public string SupplierInvNo { get; set; }
        public string Terms { get; set; }
    }

    public class RFPurchaseBillTransactionParentDataModel : RFDataModel
    {
        public int ParentBusinessEventId { get; set; }
        public string PurchaseNo { get; set; }
        public PurchaseReportStatus Status { get; set; }
    }
}
