// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items).
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items
{
    public class RFAutoBuildItemDataModel : RFDataModel
    {
        public string BuiltCustomList1 { get; set; }
        public string BuiltCustomList2 { get; set; }
        public string BuiltCustomList3 { get; set; }
        public int BuiltItemId { get; set; }
        public decimal? ComponentAverageCost { get; set; }
        public string ComponentBuyingUnitOfMeasure { get; set; }
        public string ComponentCustomField1 { get; set; }
        public string ComponentCustomField2 { get; set; }
        public string ComponentCustomField3 { get; set; }
        public string ComponentCustomList1 { get; set; }
        public string ComponentCustomList2 { get; set; }
        public string ComponentCustomList3 { get; set; }
        public string ComponentItemDescription { get; set; }
        public int ComponentItemId { get; set; }
        public string ComponentItemName { get; set; }
        public string ComponentItemNumber { get; set; }
        public decimal? ComponentItemsPerBuyingUnit { get; set; }
        public decimal? ComponentItemsPerSellingUnit { get; set; }
        public decimal? ComponentQuantityCommitted { get; set; }
        public decimal? ComponentQuantityOnHand { get; set; }
        public decimal? ComponentQuantityOnOrder { get; set; }
        public decimal? ComponentQuantityRequired { get; set; }
        public decimal? ComponentReorderQuantity { get; set; }
        public decimal? ComponentRestockingLevel { get; set; }
        public string ComponentSellingUnitOfMeasure { get; set; }
        public decimal? ComponentStandardCost { get; set; }
        public RFAutoBuildItemHeaderGroupingDataModel HeaderGrouping { get; set; }
    }

    public class RFAutoBuildItemHeaderGroupingDataModel : RFDataModel
    {
        public string BuiltItemName { get; set; }
        public string BuiltItemNumber { get; set; }
    }

    public class RFItemsSalesHistoryDataModel : RFDataModel
    {
        public List<RFItemsSalesHistoryMonthDataModel> ItemHistory { get; set; }
    }

    public class RFItemsSalesHistoryMonthDataModel : RFDataModel
    {
        public decimal CostOfSales { get; set; }
        public decimal DollarsSold { get; set; }
        public decimal NumberSold { get; set; }
    }
}
