/*
 * Connects the price list summary report's additional-filters window to its filter state. The
 * committing list pairs the three custom-list description properties of the report's
 * PriceListSummaryFilterGroup with the matching mapping keys of
 * PriceListSummaryAdditionalFilterView.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class PriceListSummaryAdditionalFilters : AdditionalFiltersWindowViewModelBase<PriceListSummaryDataViewModel, PriceListSummaryAdditionalFilterView>
    {
        public PriceListSummaryAdditionalFilters(PriceListSummaryDataViewModel dvm)
            : base(dvm) { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();
            // The ItemFilterGroup getter creates its group on first read and caches it, so these
            // mappings bind to the same group that BuildFilters reads.
            var filterGroup = DataViewModel.FilterPropertyProvider.ItemFilterGroup;

            committingList.Set(filterGroup, fg => fg.CustomListDesc1, PriceListSummaryAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(filterGroup, fg => fg.CustomListDesc2, PriceListSummaryAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(filterGroup, fg => fg.CustomListDesc3, PriceListSummaryAdditionalFilterView.MappingKeys.CustomList3);

            return committingList;
        }
    }
}
