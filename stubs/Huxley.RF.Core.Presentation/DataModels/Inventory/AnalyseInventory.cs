// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory).
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory
{
    public class RFAnalyseInventorySummaryDataModel : RFDataModel
    {
        public decimal Available { get; set; }
        public decimal Committed { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public RFAnalyseInventorySummaryGroupDataModel GroupBy { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNameOrLocationName { get; set; }
        public string ItemNumber { get; set; }
        public string ItemNumberOrLocationId { get; set; }
        public RFLocationDataModel Location { get; set; }
        public int LocationId { get; set; }
        public decimal OnHand { get; set; }
        public decimal OnOrder { get; set; }
    }

    public class RFAnalyseInventorySummaryGroupDataModel : RFDataModel
    {
        public RFAnalyseInventorySummaryGroupDataModel(RFAnalyseInventorySummaryDataModel item)
        {
            Id = item.ItemId;
            Identifier = item.ItemNumber;
            Name = item.ItemName;
        }
        
        public RFAnalyseInventorySummaryGroupDataModel(RFLocationDataModel location)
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
            var other = obj as RFAnalyseInventorySummaryGroupDataModel;
            return other != null && other.Id == Id && other.Identifier == Identifier;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ (Identifier ?? string.Empty).GetHashCode();
        }
    }

    public class RFAnalyseInventorySummaryCompositeDataModel : RFCompositeDataModel<RFAnalyseInventorySummaryDataModel>
    {
    }

    public class RFAnalyseInventoryDetailDataModel : RFDataModel
    {
        public double Available { get; set; }
        public double Autobuild { get; set; }
        public int CardId { get; set; }
        public CardType CardType { get; set; }
        public string Category { get; set; }
        public double Committed { get; set; }
        public string Contact { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public DateTime? DateOrdered { get; set; }
        public DateTime? DatePromised { get; set; }
        public string Fax { get; set; }
        public string IDNumber { get; set; }
        public double InitialOnHand { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
        public RFJobDataModel Job { get; set; }
        public RFLocationDataModel Location { get; set; }
        public int LocationId { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public double OnHand { get; set; }
        public double OnOrder { get; set; }
        public int OrderId { get; set; }
        public int OrderType { get; set; }
        public string Phone { get; set; }
        public string Reimbursable { get; set; }
        public string StatusText { get; set; }
        public string Terms { get; set; }
    }

    public class RFInventoryCountSheetDataModel : RFDataModel
    {
        public string BlankField { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public RFInventoryCountSheetItemDataModel Item { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNameOrLocationName { get; set; }
        public string ItemNumber { get; set; }
        public string ItemNumberOrLocationId { get; set; }
        public RFInventoryCountSheetLocationDataModel Location { get; set; }
        public int? LocationId { get; set; }
        public decimal LocationOnHand { get; set; }
        public decimal OnHand { get; set; }
        public decimal QuantityOnHand { get; set; }
        public string Units { get; set; }
    }

    public class RFInventoryCountSheetLocationDataModel : RFLocationDataModel
    {
    }

    public class RFInventoryCountSheetItemDataModel : RFDataModel
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
    }

    public class RFInventoryValueReconciliationDataModel : RFDataModel
    {
        public decimal AccountBalance { get; set; }
        public int AccountId { get; set; }
        public string AssetAccount { get; set; }
        public decimal AverageCost { get; set; }
        public decimal BaseSellingPrice { get; set; }
        public string BuyingUnitOfMeasure { get; set; }
        public decimal? CurrentValue { get; set; }
        public RFInventoryValueReconciliationHeaderGroupingDataModel InventoryValueReconciliationHeaderGroupingDataModel { get; set; }
        public string ItemDescription { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
        public decimal LastPuchasedPrice { get; set; }
        public decimal QuantityOnHand { get; set; }
        public string SellingUnitOfMeasure { get; set; }
        public decimal StandardCost { get; set; }
    }

    public class RFInventoryValueReconciliationHeaderGroupingDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
    }

    public class RFLocationsListDataModel : RFDataModel
    {
        public string ActiceStatusText { get; set; }
        public string Address { get; set; }
        public string CanSellStatusText { get; set; }
        public string City { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string Country { get; set; }
        public string Identifier { get; set; }
        public bool IsVisible { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
    }
}
