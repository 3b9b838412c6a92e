/*
 * Builds the additional-filters window for the items register summary report, mapping its three
 * custom-list fields onto the data view model's item filter group. Each committed value is written
 * into the same filter group that builds the report predicate.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    using FilterViews.Inventory;

    public class ItemsRegisterSummaryAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemsRegisterSummaryDataViewModel, ItemsAdditionalFilterView>
    {
        public ItemsRegisterSummaryAdditionalFilters(ItemsRegisterSummaryDataViewModel dvm) : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var rrc = new ResultCommittingList();
            // Taken from the data view model's filter provider, so committed values land in the
            // group that BuildFilters reads.
            var prc = DataViewModel.FilterPropertyProvider.ItemFilterGroup;

            // Each entry binds one group property to one view mapping key; here the first, second
            // and third descriptions go to CustomList1, CustomList2 and CustomList3.
            rrc.Set(prc, it => it.CustomListDesc1, ItemsAdditionalFilterView.MappingKeys.CustomList1);
            rrc.Set(prc, it => it.CustomListDesc2, ItemsAdditionalFilterView.MappingKeys.CustomList2);
            rrc.Set(prc, it => it.CustomListDesc3, ItemsAdditionalFilterView.MappingKeys.CustomList3);

            return rrc;
        }
    }
}
