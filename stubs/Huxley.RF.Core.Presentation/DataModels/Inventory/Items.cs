// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory).
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory
{
    public interface IAmount
    {
        decimal Value { get; }
        decimal ValueInLocalCurrency { get; }
    }

    public class RFItemSummaryDataModel : RFDataModel
    {
        public decimal AverageCost { get; set; }
        public string BuyingUOM { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string Description { get; set; }
        public string ItemNumber { get; set; }
        public decimal LastCost { get; set; }
        public decimal LastPurchasePrice { get; set; }
        public string Name { get; set; }
        public decimal? QuantityOnHand { get; set; }
        public decimal SalePrice { get; set; }
        public string SellingUOM { get; set; }
        public string SellingUnitOfMeasure { get; set; }
        public decimal StandardCost { get; set; }
        public string SupplierItemNumber { get; set; }
    }

    public class RFItemLookupDataModel : RFDataModel
    {
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public decimal QuantityOnHand { get; set; }
    }

    public class RFItemSupplierDataModel : RFDataModel
    {
    }

    public class RFItemsListSummaryDataModel : RFDataModel
    {
        public decimal CurrentPrice { get; set; }
        public decimal CurrentPriceAsRecorded { get; set; }
        public decimal CurrentPriceTaxExclusive { get; set; }
        public decimal CurrentPriceTaxInclusive { get; set; }
        public decimal CurrentValue { get; set; }
        public RFItemsListGroupDataModel GroupBy { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNameOrLocationName { get; set; }
        public string ItemNumber { get; set; }
        public string ItemNumberOrLocationId { get; set; }
        public RFLocationDataModel Location { get; set; }
        public decimal QuantityOnHand { get; set; }
        public string SellingPriceType { get; set; }
        public string SupplierCompanyName { get; set; }
        public int? SupplierId { get; set; }
    }

    public class RFItemsListDetailDataModel : RFDataModel
    {
        public decimal CurrentPrice { get; set; }
        public bool IsBought { get; set; }
        public bool IsInventoried { get; set; }
        public bool IsSold { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNameOrLocationName { get; set; }
        public string ItemNumber { get; set; }
        public string ItemNumberOrLocationId { get; set; }
        public decimal LastBuyPrice { get; set; }
        public decimal LastBuyPriceExclusive { get; set; }
        public decimal LastBuyPriceInclusive { get; set; }
        public RFLocationDataModel Location { get; set; }
        public int LocationId { get; set; }
        public decimal QuantityOnHand { get; set; }
        public decimal SellPriceAsRecorded { get; set; }
        public decimal SellPriceTaxExclusive { get; set; }
        public decimal SellPriceTaxInclusive { get; set; }
        public int? SupplierId { get; set; }
    }

    public class RFItemsListGroupDataModel : RFDataModel
    {
        public RFItemsListGroupDataModel(RFItemsListSummaryDataModel item)
        {
            Id = item.ItemId;
            Identifier = item.ItemNumber;
            Name = item.ItemName;
        }
        
        public RFItemsListGroupDataModel(RFLocationDataModel location)
        {
            if (location == null)
            {
                return;
            }

            Id = location.Id;
            Identifier = location.Identifier;
            Name = location.Name;
        }

        public string Identifier { get; set; }
        public string Name { get; set; }

        /// <summary>A new key is made for every row: keys of the same item or location are one group.</summary>
        public override bool Equals(object obj)
        {
            var other = obj as RFItemsListGroupDataModel;
            return other != null && other.Id == Id && other.Identifier == Identifier;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ (Identifier ?? string.Empty).GetHashCode();
        }
    }

    public class RFItemsLocationSummaryDataModel : RFDataModel
    {
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public bool IsActive { get; set; }
        public int ItemId { get; set; }
        public RFItemsLocationSummaryHeaderGroupingDataModel ItemsLocationSummaryHeaderGroupingDataModel { get; set; }
        public int LocationId { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        public decimal LocationOnHand { get; set; }
    }

    public class RFItemsLocationSummaryHeaderGroupingDataModel : RFDataModel
    {
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
    }

    public class RFItemsRegisterSummaryDataModel : RFDataModel
    {
        public string AverageCost { get; set; }
        public decimal? CurrentValue { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
        public double? OnHandQuantity { get; set; }
        public decimal? StandardCost { get; set; }
    }

    public class RFItemsRegisterDetailDataModel : RFDataModel
    {
        public string AllocationMemo { get; set; }
        public IAmount Amount { get; set; }
        public string AverageCost { get; set; }
        public int BusinessEventId { get; set; }
        public string Category { get; set; }
        public decimal? CurrentValue { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemNumber { get; set; }
        public RFItemsRegisterDetailSubDataModel ItemsRegisterDetailSubDataModel { get; set; }
        public RFJobDataModel Job { get; set; }
        public int LocationId { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        public double? OnHandQuantity { get; set; }
        public decimal QuantityChanged { get; set; }
        public string Reimbursable { get; set; }
        public decimal? StandardCost { get; set; }
        public double StartQuantity { get; set; }
        public string StatusText { get; set; }
    }

    public class RFItemsRegisterDetailSubDataModel : RFDataModel
    {
        public string ItemName { get; set; }
    }

    public class RFItemTransactionsDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AllocationMemo { get; set; }
        public IAmount AmountValue { get; set; }
        public int BusEventId { get; set; }
        public int? CardId { get; set; }
        public int? CategoryId { get; set; }
        public string CategoryName { get; set; }
        public decimal Credit { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal Debit { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string FormattedAccountNumber { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
        public RFItemTransactionsGroupDataModel ItemTransactionsGroup { get; set; }
        public RFJobDataModel Job { get; set; }
        public SourceJournalTypes JournalType { get; set; }
        public string LocationId { get; set; }
        public string LocationName { get; set; }
        public string Memo { get; set; }
        public decimal Quantity { get; set; }
        public DateTime SessionDate { get; set; }
        public string Source { get; set; }
        public int? UserId { get; set; }
    }

    public class RFItemTransactionsGroupDataModel : RFDataModel
    {
        public string ItemNumber { get; set; }
    }

    public class RFToDoListStockAlertDataModel : RFDataModel
    {
        public decimal Committed { get; set; }
        public string Contact { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string Description { get; set; }
        public string Fax { get; set; }
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public decimal OnHand { get; set; }
        public decimal OnOrder { get; set; }
        public string Phone { get; set; }
        public string SupplierName { get; set; }
        public string Terms { get; set; }
    }
}
