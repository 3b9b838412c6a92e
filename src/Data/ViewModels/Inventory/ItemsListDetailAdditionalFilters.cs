/*
 * Opens the additional-filters window for the item-list-detail report and ties its three
 * custom-list fields to the view's mapping keys. The target group is the same lazily created
 * ItemFilterGroup that the filter properties read when building the query, so committed values
 * flow straight into the row predicate.
 */
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	public class ItemsListDetailAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemsListDetailDataViewModel, ItemsAdditionalFilterView>
	{
		public ItemsListDetailAdditionalFilters(ItemsListDetailDataViewModel dvm)
			: base(dvm)
		{

		}

		/// <summary>
		/// Builds the commit list that DefineResultCommittingList returns to the base class,
		/// pairing each filter-group property with a view field.
		/// </summary>
		protected override ResultCommittingList DefineResultCommittingList()
		{
			var list = new ResultCommittingList();
			
			// The group is the one held by the data view model's filter properties, not a copy, so
			// setting its values changes the next filter build.
			var group = DataViewModel.FilterPropertyProvider.ItemFilterGroup;

			list.Set(group, t => t.CustomListDesc1, ItemsAdditionalFilterView.MappingKeys.CustomList1);
			list.Set(group, t => t.CustomListDesc2, ItemsAdditionalFilterView.MappingKeys.CustomList2);
			list.Set(group, t => t.CustomListDesc3, ItemsAdditionalFilterView.MappingKeys.CustomList3);

			return list;
		}
	}
}
