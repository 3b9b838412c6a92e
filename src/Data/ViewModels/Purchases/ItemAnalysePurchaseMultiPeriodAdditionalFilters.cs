/*
 * Tells the additional-filters window which values to commit: the three custom list descriptions
 * of the data view model's item filter group, each paired with the matching custom list mapping
 * key of the purchases additional filter view.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	public class ItemAnalysePurchaseMultiPeriodAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemAnalysePurchasesMultiPeriodDataViewModel, AnalysePurchasesBaseAdditionalFilterView>
	{
		public ItemAnalysePurchaseMultiPeriodAdditionalFilters(ItemAnalysePurchasesMultiPeriodDataViewModel dvm)
			: base(dvm)
		{
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var ret = new ResultCommittingList();

			// Each Set call pairs a group property, chosen by a lambda, with a mapping key, and
			// the numbering must match: description 1 goes with CustomList1, and so on.
			var filterGroup = DataViewModel.FilterPropertyProvider.ItemFilterGroup;
			ret.Set(filterGroup, p => p.CustomListDesc1, AnalysePurchasesBaseAdditionalFilterView.MappingKeys.CustomList1);
			ret.Set(filterGroup, p => p.CustomListDesc2, AnalysePurchasesBaseAdditionalFilterView.MappingKeys.CustomList2);
			ret.Set(filterGroup, p => p.CustomListDesc3, AnalysePurchasesBaseAdditionalFilterView.MappingKeys.CustomList3);

			return ret;
		}
	}
}
