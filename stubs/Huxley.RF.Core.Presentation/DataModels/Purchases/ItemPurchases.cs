// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases).
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases
{
    public class RFItemPurchasesSummaryDataModel : RFDataModel
    {
        public decimal ItemAverageCost { get; set; }
        public string ItemCustomField1 { get; set; }
        public string ItemCustomField2 { get; set; }
        public string ItemCustomField3 { get; set; }
        public string ItemCustomList1 { get; set; }
        public string ItemCustomList2 { get; set; }
        public string ItemCustomList3 { get; set; }
        public string ItemDescription { get; set; }
        public RFItemPurchasesGroupingDataModel ItemGroup { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal ItemSalePrice { get; set; }
        public decimal ItemStandardCost { get; set; }
        public string ItemSupplierItemNumber { get; set; }
        public RFLocationDataModel Location { get; set; }
        public RFItemPurchasesGroupingDataModel LocationGroup { get; set; }
        public int? LocationId { get; set; }
        public decimal PurchaseAmount { get; set; }
        public decimal Quantity { get; set; }
        public string SupplierCardName { get; set; }
        public int? SupplierId { get; set; }
    }

    public class RFItemPurchasesDetailDataModel : RFItemPurchasesSummaryDataModel
    {
        public decimal AppliedAmount { get; set; }
        public decimal BalanceDue { get; set; }
        public string CategoryIdentifier { get; set; }
        public string Comment { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DatePromised { get; set; }
        public decimal DiscountAmount { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public string FreightTaxCode { get; set; }
        public decimal IncFreightTaxAmount { get; set; }
        public string ItemBuyingUom { get; set; }
        public decimal ItemLastCost { get; set; }
        public decimal ItemLastPurchasePrice { get; set; }
        public decimal? ItemQuantityOnHand { get; set; }
        public string ItemSellingUom { get; set; }
        public RFJobDataModel Job { get; set; }
        public string LineDescription { get; set; }
        public decimal LineImportDutyAmount { get; set; }
        public decimal LinePercentDiscount { get; set; }
        public decimal LineTaxAmount { get; set; }
        public string LineTaxCode { get; set; }
        public decimal LineTotalAmount { get; set; }
        public decimal LineUnitAmount { get; set; }
        public decimal LineUnitAmountInclusive { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        public string Memo { get; set; }
        public decimal? ReceivedQuantity { get; set; }
        public int RecordId { get; set; }
        public string ShipToAddress { get; set; }
        public string ShippingMethodDescription { get; set; }
        public PurchaseReportStatus Status { get; set; }
        public RFAddressDataModel SupplierAddress1 { get; set; }
        public string SupplierCardIdentifier { get; set; }
        public decimal SupplierCreditLimit { get; set; }
        public string SupplierInvNo { get; set; }
        public string SupplierNotes { get; set; }
        public string SupplierTaxIdNumber { get; set; }
        public decimal SupplierVolumeDiscount { get; set; }
        public string Term { get; set; }
    }

    public class RFItemPurchasesGroupingDataModel : RFDataModel
    {
        public enum GroupBy
        {
        Item,
        Location
        }
        
        public GroupBy GroupedBy { get; set; }
        public string Identifier { get; set; }
    }

    public class RFItemAnalysePurchasesMultiPeriodDataModel : RFDataModel
    {
        public RFItemSummaryDataModel ItemSummary { get; set; }
        public decimal PurchasesPeriod1 { get; set; }
        public decimal PurchasesPeriod10 { get; set; }
        public decimal PurchasesPeriod11 { get; set; }
        public decimal PurchasesPeriod12 { get; set; }
        public decimal PurchasesPeriod2 { get; set; }
        public decimal PurchasesPeriod3 { get; set; }
        public decimal PurchasesPeriod4 { get; set; }
        public decimal PurchasesPeriod5 { get; set; }
        public decimal PurchasesPeriod6 { get; set; }
        public decimal PurchasesPeriod7 { get; set; }
        public decimal PurchasesPeriod8 { get; set; }
        public decimal PurchasesPeriod9 { get; set; }
        public decimal[] PurchasesPeriods { get; set; }
        public decimal TotalPurchases { get; set; }
        public decimal TotalUnitsBought { get; set; }
        public decimal UnitsBoughtPeriod1 { get; set; }
        public decimal UnitsBoughtPeriod10 { get; set; }
        public decimal UnitsBoughtPeriod11 { get; set; }
        public decimal UnitsBoughtPeriod12 { get; set; }
        public decimal UnitsBoughtPeriod2 { get; set; }
        public decimal UnitsBoughtPeriod3 { get; set; }
        public decimal UnitsBoughtPeriod4 { get; set; }
        public decimal UnitsBoughtPeriod5 { get; set; }
        public decimal UnitsBoughtPeriod6 { get; set; }
        public decimal UnitsBoughtPeriod7 { get; set; }
        public decimal UnitsBoughtPeriod8 { get; set; }
        public decimal UnitsBoughtPeriod9 { get; set; }
        public decimal[] UnitsBoughtPeriods { get; set; }
        public string ViewPeriod1 { get; set; }
        public string ViewPeriod10 { get; set; }
        public string ViewPeriod11 { get; set; }
        public string ViewPeriod12 { get; set; }
        public string ViewPeriod2 { get; set; }
        public string ViewPeriod3 { get; set; }
        public string ViewPeriod4 { get; set; }
        public string ViewPeriod5 { get; set; }
        public string ViewPeriod6 { get; set; }
        public string ViewPeriod7 { get; set; }
        public string ViewPeriod8 { get; set; }
        public string ViewPeriod9 { get; set; }
        public string ViewTotal { get; set; }
    }
}
