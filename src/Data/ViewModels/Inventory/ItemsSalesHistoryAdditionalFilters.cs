/*
 * Links the items sales history additional-filters window to the data view model's
 * ItemFilterGroup. DefineResultCommittingList pairs each of the three custom-list description
 * properties with the matching mapping key of ItemsAdditionalFilterView.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
    using VALNEVIK.Huxley.Utilities;

    public class ItemsSalesHistoryAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemsSalesHistoryDataViewModel, ItemsAdditionalFilterView>
    {
        public ItemsSalesHistoryAdditionalFilters(ItemsSalesHistoryDataViewModel dvm)
            : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();

            // The ItemFilterGroup getter creates the group when absent, so this is never null. It
            // is the same instance that GetItemSalesHistoryDataModels copies into the query.
            var group = this.DataViewModel.FilterPropertyProvider.ItemFilterGroup;

            committingList.Set(group, obj => obj.CustomListDesc1, ItemsAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(group, obj => obj.CustomListDesc2, ItemsAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(group, obj => obj.CustomListDesc3, ItemsAdditionalFilterView.MappingKeys.CustomList3);
            return committingList;
        }
    }
} // namespace
