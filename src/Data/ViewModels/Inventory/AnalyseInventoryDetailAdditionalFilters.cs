/*
 * Tells the additional-filters window of the Analyse Inventory Detail report where its values go:
 * the three custom-list entries of ItemsAdditionalFilterView are bound to the three custom-list
 * descriptions on the view model's item filter group. The filter properties then read those
 * descriptions to build the row predicate.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class AnalyseInventoryDetailAdditionalFilters : AdditionalFiltersWindowViewModelBase<AnalyseInventoryDetailDataViewModel, ItemsAdditionalFilterView>
    {
        public AnalyseInventoryDetailAdditionalFilters(AnalyseInventoryDetailDataViewModel dvm)
            : base(dvm)
        { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = new ResultCommittingList();
            // The group comes from the view model's lazily created filter properties, so the
            // window writes into the same instance that HasFilters and BuildFilters read.
            AnalyseInventoryDetailFilterGroup itemFilterGroup = dataViewModel.FilterPropertyProvider.ItemFilterGroup;

            resultCommittingList.Set<AnalyseInventoryDetailFilterGroup, string>(itemFilterGroup, obj => obj.CustomListDesc1, ItemsAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set<AnalyseInventoryDetailFilterGroup, string>(itemFilterGroup, obj => obj.CustomListDesc2, ItemsAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set<AnalyseInventoryDetailFilterGroup, string>(itemFilterGroup, obj => obj.CustomListDesc3, ItemsAdditionalFilterView.MappingKeys.CustomList3);

            return resultCommittingList;
        }
    }

}
