/*
 * Binds the additional-filters window for the price list detail report to that report's item
 * filter group. When the window commits, each of the three custom-list fields is copied, by its
 * mapping key, into the matching property of the group.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class PriceListDetailAdditionalFilters : AdditionalFiltersWindowViewModelBase<PriceListDetailDataViewModel, PriceListDetailAdditionalFilterView>
    {
        public PriceListDetailAdditionalFilters(PriceListDetailDataViewModel dvm) : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = new ResultCommittingList();
            // The group comes from the data view model's lazily created filter provider, so
            // committed values land on the same instance the report reads.
            var priceListDetailsFilterGroup = dataViewModel.FilterPropertyProvider.ItemFilterGroup;
            resultCommittingList.Set(priceListDetailsFilterGroup, obj => obj.CustomListDesc1, PriceListDetailAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(priceListDetailsFilterGroup, obj => obj.CustomListDesc2, PriceListDetailAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(priceListDetailsFilterGroup, obj => obj.CustomListDesc3, PriceListDetailAdditionalFilterView.MappingKeys.CustomList3);
            return resultCommittingList;
        }
    }
}
