// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory).
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory
{
    public class RFPriceAnalysisDataModel : RFDataModel
    {
        public decimal AverageCostTaxExclusive { get; set; }
        public decimal AverageCostTaxInclusive { get; set; }
        public decimal CostBasis { get; set; }
        public decimal CurrentPrice { get; set; }
        public decimal CurrentPriceTaxExclusive { get; set; }
        public decimal CurrentPriceTaxInclusive { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public decimal GrossProfit { get; set; }
        public string ItemDescription { get; set; }
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
        public decimal LastPurchasePriceTaxExclusive { get; set; }
        public decimal LastPurchasePriceTaxInclusive { get; set; }
        public double Margin { get; set; }
        public double Markup { get; set; }
    }

    public class RFPriceListSummaryDataModel : RFDataModel
    {
        public decimal CurrentPrice { get; set; }
        public decimal CurrentPriceAsRecorded { get; set; }
        public decimal CurrentPriceTaxExclusive { get; set; }
        public decimal CurrentPriceTaxInclusive { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public int ItemId { get; set; }
        public string ItemNumber { get; set; }
    }

    public class RFPriceListDetailDataModel : RFDataModel
    {
        public string BuyingUnitOfMeasure { get; set; }
        public string BuyTaxCode { get; set; }
        public decimal CurrentPrice { get; set; }
        public decimal? DefaultReorderQuantity { get; set; }
        public string Fax { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
        public decimal? MinimumLevelForReinventoryAlert { get; set; }
        public string Phone { get; set; }
        public IRptPriceMatrix PriceMatrix { get; set; }
        public decimal? QuantityOnHand { get; set; }
        public string SellingPriceType { get; set; }
        public string SellingUnitOfMeasure { get; set; }
        public string SellTaxCode { get; set; }
        public string SupplierCompanyName { get; set; }
    }
}
