/*
 * Binds the additional-filters window for the price analysis report to the report's item filter
 * group. When the window commits, each entry in the list built here copies one view field, found
 * by its mapping key, into the matching property of that group. The next refresh then reads those
 * values.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class PriceAnalysisAdditionalFilters : AdditionalFiltersWindowViewModelBase<PriceAnalysisDataViewModel, PriceAnalysisAdditionalFilterView>
    {
        public PriceAnalysisAdditionalFilters(PriceAnalysisDataViewModel dvm) : base(dvm)
        {
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = new ResultCommittingList();
            // The group is fetched once, and all five entries write to that same instance. The
            // three custom-list values pass through to the wrapped item filter group; the two tax
            // choices stay on the price analysis group.
            var priceAnalysisFilterGroup = dataViewModel.FilterPropertyProvider.ItemFilterGroup;
            resultCommittingList.Set(priceAnalysisFilterGroup, obj => obj.CustomListDesc1, PriceAnalysisAdditionalFilterView.MappingKeys.CustomList1);
            resultCommittingList.Set(priceAnalysisFilterGroup, obj => obj.CustomListDesc2, PriceAnalysisAdditionalFilterView.MappingKeys.CustomList2);
            resultCommittingList.Set(priceAnalysisFilterGroup, obj => obj.CustomListDesc3, PriceAnalysisAdditionalFilterView.MappingKeys.CustomList3);
            // The two tax entries decide which stored price and cost columns the data view model
            // picks when it computes profit, margin and markup.
            resultCommittingList.Set(priceAnalysisFilterGroup, obj => obj.CostBasisTax, PriceAnalysisAdditionalFilterView.MappingKeys.CostBasisTax);
            resultCommittingList.Set(priceAnalysisFilterGroup, obj => obj.CurrentPriceTax, PriceAnalysisAdditionalFilterView.MappingKeys.CurrentPriceTax);

            return resultCommittingList;
        }
    }
}
