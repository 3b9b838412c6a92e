/*
 * Holds the item sale detail report's view properties, adding a PrintCardTotals flag. That flag
 * alone decides HasFilters, is cleared by ResetFilters, and is the only value carried by the
 * custom serialization pair. A companion class maps the additional-filter window results onto the
 * salesperson and item filter groups.
 */
using System.Runtime.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [System.Serializable()]
    public class ItemSaleDetailDataViewProperties : BaseSaleDataViewProperties<RFItemSaleDetailDataModel>, ISerializable
    {
        private bool _printCardTotals;
        public ItemSaleDetailDataViewProperties():base()
        {           
        }

        /// <summary>
        /// The deserialization constructor reads the flag under the "PrintCardTotals" key, which
        /// must match the key written in GetObjectData.
        /// </summary>
        public ItemSaleDetailDataViewProperties(SerializationInfo oInfo,StreamingContext oContext)
        {
            this.PrintCardTotals = (bool)oInfo.GetValue("PrintCardTotals", typeof(bool));
        }

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue("PrintCardTotals", this.PrintCardTotals );
        }

        /// <summary>
        /// The base filters are reset first, and then the report's own flag is cleared.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
            PrintCardTotals = false;
        }

        /// <summary>
        ///  This field specifies if any filters applied 
        /// </summary>
        public override bool HasFilters
        {
            // HasFilters is true only when PrintCardTotals is set; base filter state does not
            // count here.
            get { return PrintCardTotals; }
        }

        /// <summary>
        /// PrintCardTotals flag
        /// </summary>
        public bool PrintCardTotals
        {
            get { return _printCardTotals; }
            set
            {
                if (_printCardTotals != value)
                { _printCardTotals = value; }
            }
        }
    }
	/// <summary>
    /// Sales analysis report - ItemSaleDetailReport - additional filters
    /// </summary>
    public class ItemSaleDetailAdditionalFilters : BaseSaleAdditionalFilters<ItemSaleDetailDataViewModel, RFItemSaleDetailDataModel>
    {
        public ItemSaleDetailAdditionalFilters(ItemSaleDetailDataViewModel dvm ) : base(dvm) { }

        /// <summary>
        /// Sets the filter pairs (mapping keys and filter value)
        /// </summary>
        /// <returns></returns>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Starts from the base mappings and appends this report's own pairs.
            var resultCommittingList = base.DefineResultCommittingList();
            // The cast requires the provider's SaleFilterGroup to be an ItemSaleFilterGroup of
            // this model type; any other type throws InvalidCastException.
            var saleFilterGroup = (ItemSaleFilterGroup<RFItemSaleDetailDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            // The employee selection window's result is committed to the salesperson filters.
            resultCommittingList.Set(saleFilterGroup, fg => fg.SalesPersonFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);

            //Optional Columns
            var filter2 = ((IItemSaleFilterProperties)DataViewModel.FilterPropertyProvider).ItemFilterGroup;
            // The three custom-list results go to the item filter group's custom list
            // descriptions, not to a card group.
            resultCommittingList.Set(filter2, itemF => itemF.CustomListDesc1, SaleAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(filter2, itemF => itemF.CustomListDesc2, SaleAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(filter2, itemF => itemF.CustomListDesc3, SaleAdditionalFilterView.MappingKeys.CustomList3);
            return resultCommittingList;

        }

    }
}
