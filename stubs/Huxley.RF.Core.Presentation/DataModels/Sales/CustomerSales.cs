// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales).
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using IRptCurrency = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptCurrency;
using SaleReportStatus = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus;
using SaleReportType = VALNEVIK.Huxley.UI.API.Enums.SaleReportType;
using SaleStatus = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleStatus;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales
{
    public class RFCustomerSaleDetailDataModel : NewRFCustomerSaleSummaryDataModel
    {
        public RFSaleAccountDataModel Account { get; set; }
        public RFActivityDataModel Activity { get; set; }
        public RFAddressDataModel Address3 { get; set; }
        public RFAddressDataModel Address4 { get; set; }
        public RFAddressDataModel Address5 { get; set; }
        public decimal AppliedAmount { get; set; }
        public string AppliedAmountString { get; set; }
        public decimal BalanceDue { get; set; }
        public string BalanceDueString { get; set; }
        public RFAddressDataModel BillingAddress { get; set; }
        public string Category { get; set; }
        public string Comment { get; set; }
        public decimal CreditLimit { get; set; }
        public string CreditLimitString { get; set; }
        public string CreditTerm { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal DiscountAmount { get; set; }
        public string DiscountAmountString { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal Freight { get; set; }
        public string FreightString { get; set; }
        public decimal? FreightTaxAmount { get; set; }
        public string FreightTaxAmountString { get; set; }
        public string FreightTaxCode { get; set; }
        public RFCustomerSaleGroupDataModel GroupBy { get; set; }
        public bool IsHistoricalSale { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public string ItemOrAccount { get; set; }
        public string ItemOrAccountDesc { get; set; }
        public string ItemOrAccountName { get; set; }
        public RFJobDataModel Job { get; set; }
        public decimal LineAmount { get; set; }
        public string LineAmountString { get; set; }
        public string LineDescription { get; set; }
        public decimal LineTaxAmount { get; set; }
        public string LineTaxAmountString { get; set; }
        public decimal LineTotalAmount { get; set; }
        public string LineTotalAmountString { get; set; }
        public string Location { get; set; }
        public int LocationId { get; set; }
        public string Memo { get; set; }
        public decimal? PercentDiscount { get; set; }
        public int RecordId { get; set; }
        public string ReferralSource { get; set; }
        public string ShipToAddress { get; set; }
        public RFAddressDataModel ShippingAddress { get; set; }
        public string ShippingMethod { get; set; }
        public VALNEVIK.Huxley.Report.API.Entities.SaleReportStatus Status { get; set; }
        public string TaxCode { get; set; }
        public string TaxIdNumber { get; set; }
        public decimal TotalAmount { get; set; }
        public string TotalAmountString { get; set; }
        public SaleReportType Type { get; set; }
        public decimal? UnitCount { get; set; }
        public decimal VolumeDiscount { get; set; }
    }

    public class RFCustomerSaleSummaryDataModel : RFDataModel, IRFSalesBaseDataModel
    {
        public string AppliedAmountString { get; set; }
        public decimal BalanceDue { get; set; }
        public string BalanceDueString { get; set; }
        public RFCard Card { get; set; }
        public int CardId { get; set; }
        public int? CategoryId { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public string DiscountAmountString { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string FreightString { get; set; }
        public bool IsHistoricalSale { get; set; }
        public int RecordId { get; set; }
        public string ReferenceForCard { get; set; }
        public string ReferralSource { get; set; }
        public int? ReferralSourceId { get; set; }
        public decimal SaleAmount { get; set; }
        public string SaleAmountString { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public int SalePersonId { get; set; }
        public string ShippingMethod { get; set; }
        public int? ShippingMethodId { get; set; }
        public SaleReportStatus Status { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxAmountString { get; set; }
        public string TaxIdNumber { get; set; }
        public string TotalAmountString { get; set; }

        public class RFCard : RFCardDataModel
        {
        }
    }

    public class NewRFCustomerSaleSummaryDataModel : RFDataModel, IRFSalesBaseDataModel
    {
        public RFCardDataModel Card { get; set; }
        public int CardId { get; set; }
        public int? CategoryId { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? DatePromised { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string ReferenceForCard { get; set; }
        public int? ReferralSourceId { get; set; }
        public decimal SaleAmount { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public int SalePersonId { get; set; }
        public int? ShippingMethodId { get; set; }
    }

    public class RFCustomerSaleGroupDataModel : RFDataModel
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }

    public class RFItemSaleDetailDataModel : RFDataModel, IRFSalesBaseDataModel
    {
        public decimal AppliedAmount { get; set; }
        public decimal BalanceDue { get; set; }
        public RFAddressDataModel BillingAddress { get; set; }
        public RFCategoryLookupDataModel Category { get; set; }
        public int? CategoryId { get; set; }
        public string Comment { get; set; }
        public decimal CreditLimit { get; set; }
        public RFCardDataModel Customer { get; set; }
        public string CustomerPONo { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public decimal DiscountAmount { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public decimal Freight { get; set; }
        public decimal? FreightTaxAmount { get; set; }
        public string FreightTaxCode { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public int? ItemId { get; set; }
        public RFSaleLineDataModel Line { get; set; }
        public string Memo { get; set; }
        public decimal? PercentOfProfitMargin { get; set; }
        public decimal ProfitMargin { get; set; }
        public int RecordId { get; set; }
        public string ReferenceForCard { get; set; }
        public RFReferralSourceDataModel ReferralSource { get; set; }
        public int? ReferralSourceId { get; set; }
        public decimal SaleAmount { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public string ShipToAddress { get; set; }
        public RFShippingMethodDataModel ShippingMethod { get; set; }
        public int? ShippingMethodId { get; set; }
        public VALNEVIK.Huxley.Report.API.Entities.SaleReportStatus Status { get; set; }
        public string TaxIdNumber { get; set; }
        public string Term { get; set; }
        public int? TermId { get; set; }
        public decimal VolumeDiscount { get; set; }
    }

    public class NewRFItemSaleSummaryDataModel : RFDataModel, IRFSalesBaseDataModel
    {
        public int? CategoryId { get; set; }
        public RFCardDataModel Customer { get; set; }
        public int? CustomerId { get; set; }
        public DateTime? DatePromised { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public int? ItemId { get; set; }
        public RFLocationDataModel Location { get; set; }
        public int? LocationId { get; set; }
        public decimal Quantity { get; set; }
        public string ReferenceForCard { get; set; }
        public int? ReferralSourceId { get; set; }
        public decimal SaleAmount { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public int? ShippingMethodId { get; set; }
    }

    public class RFActivitySaleDetailDataModel : RFActivitySaleSummaryDataModel
    {
        public RFAddressDataModel Address3 { get; set; }
        public RFAddressDataModel Address4 { get; set; }
        public RFAddressDataModel Address5 { get; set; }
        public decimal AppliedAmount { get; set; }
        public decimal BalanceDue { get; set; }
        public RFAddressDataModel BillingAddress { get; set; }
        public RFCategoryLookupDataModel Category { get; set; }
        public string Comment { get; set; }
        public decimal CreditLimit { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal Freight { get; set; }
        public decimal? FreightTaxAmount { get; set; }
        public RFSaleLineDataModel Line { get; set; }
        public string Memo { get; set; }
        public int RecordId { get; set; }
        public RFReferralSourceDataModel ReferralSource { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public string ShipToAddress { get; set; }
        public RFAddressDataModel ShippingAddress { get; set; }
        public RFShippingMethodDataModel ShippingMethod { get; set; }
        public string TaxIdNumber { get; set; }
        public string Term { get; set; }
        public int? TermId { get; set; }
    }

    public class RFActivitySaleSummaryDataModel : RFDataModel, IRFSalesBaseDataModel
    {
        public RFActivityDataModel Activity { get; set; }
        public int? ActivityId { get; set; }
        public decimal Amount { get; set; }
        public int? CategoryId { get; set; }
        public RFCardDataModel Customer { get; set; }
        public int? CustomerId { get; set; }
        public DateTime? DatePromised { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public bool IsVisible { get; set; }
        public decimal Quantity { get; set; }
        public string ReferenceForCard { get; set; }
        public int? ReferralSourceId { get; set; }
        public decimal SaleAmount { get; set; }
        public int? SalePersonId { get; set; }
        public int? ShippingMethodId { get; set; }
        public SaleReportStatus Status { get; set; }
        public decimal TotalOfAmount { get; set; }
        public decimal TotalOfQuantity { get; set; }
    }

    public class RFActivityDataModel : RFDataModel
    {
        public string Description { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public decimal? Rate { get; set; }
        public byte RateToUse { get; set; }
        public string UnitDescription { get; set; }
    }

    public class RFSalesRegisterDetailDataModel : RFDataModel
    {
        public decimal AppliedAmount { get; set; }
        public decimal? BalanceDue { get; set; }
        public RFCardDataModel Card { get; set; }
        public int CardId { get; set; }
        public string Category { get; set; }
        public int CategoryId { get; set; }
        public string Comment { get; set; }
        public decimal CreditAmount { get; set; }
        public DateTime? DateClosed { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public int? DaysTillPaid { get; set; }
        public decimal ExchangeRate { get; set; }
        public int ForeignCurrencyId { get; set; }
        public decimal Freight { get; set; }
        public string InvoiceNo { get; set; }
        public string Layout { get; set; }
        public string Memo { get; set; }
        public int RecordId { get; set; }
        public string ReferenceForCard { get; set; }
        public string ReferralSource { get; set; }
        public int ReferralSourceId { get; set; }
        public decimal SaleAmount { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public int SalePersonId { get; set; }
        public string ShippingMethod { get; set; }
        public int ShippingMethodId { get; set; }
        public SaleStatus Status { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxIdNumber { get; set; }
        public decimal TotalAmount { get; set; }
        public string ViewAppliedAmount { get; set; }
        public string ViewBalanceDue { get; set; }
        public string ViewCreditAmount { get; set; }
        public string ViewCurrency { get; set; }
        public string ViewFreight { get; set; }
        public string ViewSaleAmount { get; set; }
        public string ViewTaxAmount { get; set; }
        public string ViewTotalAmount { get; set; }
    }

    public class RFSalesInvoiceTransactionsDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string AuthNoCode { get; set; }
        public string Bank { get; set; }
        public RFAddressDataModel BillingAddress { get; set; }
        public string Branch { get; set; }
        public int BusEventId { get; set; }
        public RFCardDataModel Card { get; set; }
        public int CardId { get; set; }
        public string Category { get; set; }
        public int? CategoryId { get; set; }
        public decimal? Charges { get; set; }
        public string ChargesString { get; set; }
        public string ChequeNo { get; set; }
        public string CreditCardName { get; set; }
        public string CreditCardNumber { get; set; }
        public string Currency { get; set; }
        public string CustomerPONo { get; set; }
        public DateTime? DateOccurred { get; set; }
        public string Drawer { get; set; }
        public int DrillDownId { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public string FilterEventId { get; set; }
        public int ForeignCurrencyId { get; set; }
        public decimal InvoiceAmount { get; set; }
        public RFSalesInvoiceTransactionParentDataModel InvoiceTransactionsGroup { get; set; }
        public string InvoiceNo { get; set; }
        public string JournalType { get; set; }
        public string LineNumber { get; set; }
        public string Memo { get; set; }
        public string PaymentMethod { get; set; }
        public string PaymentNotes { get; set; }
        public decimal? Payments { get; set; }
        public string PaymentsString { get; set; }
        public DateTime? PromisedDate { get; set; }
        public int ReferralSourceId { get; set; }
        public IRptCurrency RptCurrency { get; set; }
        public string Salesperson { get; set; }
        public int? SalespersonId { get; set; }
        public int ShippingMethodId { get; set; }
        public string Source { get; set; }
        public string Terms { get; set; }
    }

    public class RFSalesInvoiceTransactionParentDataModel : RFDataModel
    {
        public string InvoiceNo { get; set; }
        public int ParentBusinessEventId { get; set; }
        public SaleReportStatus Status { get; set; }
    }

    public class RFCustomerReimbursableExpensesDataModel : RFDataModel
    {
        public RFSaleAccountDataModel Account { get; set; }
        public decimal Cost { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public DateTime? DateInvoice { get; set; }
        public string Description { get; set; }
        public bool IsReimburse { get; set; }
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
        public RFJobDataModel Job { get; set; }
        public string JournalMemo { get; set; }
        public RFCardDataModel LinkedCustomer { get; set; }
        public string PurchaseNumber { get; set; }
        public string PurchaseStatus { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public string SupplierInvNumber { get; set; }
    }

    public class RFReferralSourceSummaryDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public int ForeignCurrencyId { get; set; }
        public string ReferralSourceName { get; set; }
    }

    public class RFGISCustomerDataModel : RFCustomerSaleSummaryDataModel
    {
    }

    public class RFGISSaleDataModel : RFDataModel, IRFSalesBaseDataModel
    {
        public int? CategoryId { get; set; }
        public RFCardDataModel Customer { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public string ReferenceForCard { get; set; }
        public int? ReferralSourceId { get; set; }
        public decimal SaleAmount { get; set; }
        public int SalePersonId { get; set; }
        public int? ShippingMethodId { get; set; }
        public SaleReportStatus Status { get; set; }
    }
}
