/*
 * Additional-filters window model for item analyse-sales reports, generic over the item data model
 * type. It maps the three custom-list description properties of the view model's ItemFilterGroup
 * to the view's CustomList1 to CustomList3 mapping keys.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class ItemAnalyseSalesBaseAdditionalFilters<TDataMOdel> : AdditionalFiltersWindowViewModelBase<ItemAnalyseSalesBaseDataViewModel<TDataMOdel>, AnalyseSalesBaseAdditionalFilterView>
		where TDataMOdel : RFItemAnalyseSalesBaseDataModel
    {
		public ItemAnalyseSalesBaseAdditionalFilters(ItemAnalyseSalesBaseDataViewModel<TDataMOdel> dvm)
			: base(dvm)
        {
        }


        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committingList = new ResultCommittingList();
            // Each Set ties one property of the item filter group to one mapping key of
            // AnalyseSalesBaseAdditionalFilterView; for example, CustomList2 goes to
            // CustomListDesc2.
            var filterPropProvider = DataViewModel.FilterPropertyProvider.ItemFilterGroup;
            committingList.Set(filterPropProvider, obj => obj.CustomListDesc1, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(filterPropProvider, obj => obj.CustomListDesc2, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(filterPropProvider, obj => obj.CustomListDesc3, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);

            return committingList;
        }
        
    }
}
