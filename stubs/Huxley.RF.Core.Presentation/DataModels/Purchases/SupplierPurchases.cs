// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases).
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases
{
    public class RFSupplierPurchasesDetailDataModel : RFDataModel, IRFPurchasesBaseDataModel
    {
        public string AppliedAmountString { get; set; }
        public string BalanceDueString { get; set; }
        public RFAddressDataModel Address1 { get; set; }
        public RFCategoryLookupDataModel Category { get; set; }
        public int? CategoryId { get; set; }
        public string Comment { get; set; }
        public string CreditLimitString { get; set; }
        public IRptCurrency Currency { get; set; }
        public string CurrencyCode { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public string DiscountAmountString { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public string FreightImportDutyAmountString { get; set; }
        public string FreightString { get; set; }
        public decimal FreightTaxAmount { get; set; }
        public string FreightTaxCode { get; set; }
        public RFSupplierPurchasesGroupDataModel GroupBy { get; set; }
        public string IncFreightTaxAmountString { get; set; }
        public RFPurchaseLineDataModel Line { get; set; }
        public string Memo { get; set; }
        public decimal PurchaseAmount { get; set; }
        public string PurchaseNo { get; set; }
        public int RecordId { get; set; }
        public string ShipToAddress { get; set; }
        public int? ShippingMethodId { get; set; }
        public RFShippingMethodDataModel ShippingMethod { get; set; }
        public PurchaseReportStatus Status { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public int? SupplierId { get; set; }
        public string SupplierInvNo { get; set; }
        public string TaxCode { get; set; }
        public string TaxIdNumber { get; set; }
        public string Term { get; set; }
        public int? TermId { get; set; }
        public string TotalAmountString { get; set; }
        public PurchaseReportType Type { get; set; }
        public decimal VolumeDiscount { get; set; }
    }

    public class RFSupplierPurchasesSummaryDataModel : RFDataModel, IRFPurchasesBaseDataModel
    {
        public string AppliedAmountString { get; set; }
        public decimal BalanceDue { get; set; }
        public string BalanceDueString { get; set; }
        public int? CategoryId { get; set; }
        public IRptCurrency Currency { get; set; }
        public string CurrencyCode { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public string DiscountAmountString { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public string FreightString { get; set; }
        public string Memo { get; set; }
        public decimal PurchaseAmount { get; set; }
        public string PurchaseAmountString { get; set; }
        public string PurchaseNo { get; set; }
        public int RecordId { get; set; }
        public string ShipToAddress { get; set; }
        public int? ShippingMethodId { get; set; }
        public PurchaseReportStatus Status { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public int? SupplierId { get; set; }
        public string SupplierInvNo { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxAmountString { get; set; }
        public string TaxIdNumber { get; set; }
        public string Term { get; set; }
        public int? TermId { get; set; }
        public string TotalAmountString { get; set; }
        public PurchaseReportType Type { get; set; }
    }

    public class RFSupplierPurchasesGroupDataModel : RFDataModel
    {
        public string ItemOrAccount { get; set; }
    }

    public class RFPurchaseLineDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public string AmountString { get; set; }
        public string Description { get; set; }
        public string ImportDutyAmountString { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public int? ItemId { get; set; }
        public RFJobDataModel Job { get; set; }
        public int? JobId { get; set; }
        public RFLocationDataModel Location { get; set; }
        public int? LocationId { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxAmountString { get; set; }
        public decimal TotalAmount { get; set; }
        public string TotalAmountString { get; set; }
        public decimal? UnitCount { get; set; }
    }

    public class RFSupplierAnalysePurchasesDataModel : RFAnalysePurchasesBaseDataModel
    {
        public string CardId { get; set; }
        public decimal PercentTotalPurchases { get; set; }
        public string TaxIdNumber { get; set; }
        public decimal? TotalPurchasesAmount { get; set; }
        public string ViewPercentTotalPurchases { get; set; }
        public string ViewTotalPurchases { get; set; }
    }

    public class RFSupplierAnalysePurchasesMultiPeriodDataModel : RFAnalysePurchasesBaseDataModel
    {
        public decimal[] Periods { get; set; }
        public decimal? TotalPurchasesAmount { get; set; }
    }

    public class RFSupplierAnalysePurchasesFYComparisonDataModel : RFAnalysePurchasesBaseDataModel
    {
        public decimal AmountDifferent { get; set; }
        public string CardId { get; set; }
        public decimal? SelectedYearTotalPurchasesAmount { get; set; }
        public decimal? TotalPurchasesAmount { get; set; }
        public string ViewAmountDifferent { get; set; }
        public string ViewPercentDifferent { get; set; }
        public string ViewSelectedYearTotalPurchases { get; set; }
        public string ViewTotalPurchases { get; set; }
    }
}
