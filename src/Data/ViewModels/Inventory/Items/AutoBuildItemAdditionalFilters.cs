/*
 * Connects the auto build item report's additional-filters window to its filter state. The
 * committing list built here pairs each of the three custom-list description properties on the
 * report's item filter group with the matching mapping key of AutoBuildItemAdditionalFilterView.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items
{
    public class AutoBuildItemAdditionalFilters : AdditionalFiltersWindowViewModelBase<AutoBuildItemDataViewModel, AutoBuildItemAdditionalFilterView>
    {
        public AutoBuildItemAdditionalFilters(AutoBuildItemDataViewModel dvm)
            : base(dvm) { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            #region Mappings

            var committingList = new ResultCommittingList();
            // The group comes from the data view model's FilterPropertyProvider, which creates one
            // filter object and then reuses it. Values committed through these mappings are
            // therefore the same ones that BuildFilters reads.
            var filterGroup = DataViewModel.FilterPropertyProvider.ItemFilterGroup;

            committingList.Set(filterGroup, fg => fg.CustomListDesc1, AutoBuildItemAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(filterGroup, fg => fg.CustomListDesc2, AutoBuildItemAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(filterGroup, fg => fg.CustomListDesc3, AutoBuildItemAdditionalFilterView.MappingKeys.CustomList3);

            return committingList;

            #endregion
        }
    }
}
