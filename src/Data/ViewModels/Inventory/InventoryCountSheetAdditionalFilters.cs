/*
 * Binds the count sheet's additional-filters window to its filter values. Each of the three
 * custom-list entries in InventoryCountSheetAdditionalFilterView is tied to the matching
 * custom-list description on the view model's item filter group. DefineResultCommittingList builds
 * that mapping and hands it to the base window view model.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Inventory Count Sheet Additional Filters
    /// </summary>
    public class InventoryCountSheetAdditionalFilters : AdditionalFiltersWindowViewModelBase<InventoryCountSheetDataViewModel, InventoryCountSheetAdditionalFilterView>
    {
        public InventoryCountSheetAdditionalFilters(InventoryCountSheetDataViewModel dvm)
            : base(dvm)
        { }
        /// <summary>
        /// Defines the result committing list
        /// </summary>
        /// <returns>ResultCommittingList</returns>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = new ResultCommittingList();
            // This is the same group instance the view model's filter properties hold, so values
            // committed here reach that filter state.
            InventoryCountSheetFilterGroup itemFilterGroup = dataViewModel.FilterPropertyProvider.ItemFilterGroup;

            resultCommittingList.Set<InventoryCountSheetFilterGroup, string>(itemFilterGroup, obj => obj.CustomListDesc1, InventoryCountSheetAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set<InventoryCountSheetFilterGroup, string>(itemFilterGroup, obj => obj.CustomListDesc2, InventoryCountSheetAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set<InventoryCountSheetFilterGroup, string>(itemFilterGroup, obj => obj.CustomListDesc3, InventoryCountSheetAdditionalFilterView.MappingKeys.CustomList3);

            return resultCommittingList;
        }
    }

}
