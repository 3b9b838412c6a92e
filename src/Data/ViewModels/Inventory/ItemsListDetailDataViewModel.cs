/*
 * Supplies the item-list-detail report's rows and controls how they are sorted and displayed. Rows
 * come from the factory, and the filter properties, view properties, additional-filters window and
 * ribbon view are each created on first access and then reused. After every sort and every
 * regeneration of the collection view, PreSetModel rewrites each row's display and price fields
 * from the current grouping and the chosen sell and buy price types. When the factory reports a
 * single location, grouping is treated as Item regardless of the saved setting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	public class ItemsListDetailDataViewModel : ReportDataViewModel<RFItemsListDetailDataModel>, IItemsListDetailDataViewModel
	{

		public const string GROUP_BY = "GroupBy";
		private ItemsListDetailDataViewProperties _dataViewProperties;

		public ItemsListDetailDataViewModel(RFDataParameterCollection itemsListParams) : base(itemsListParams)
		{
			var forcePresumeReportIsSampling = PresumeReportIsSampling;
		}

		/// <summary>
		/// Ignores the passed parameters and wraps whatever the factory returns in a new observable
		/// collection.
		/// </summary>
		protected override ObservableCollection<RFItemsListDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			var dataModels = RFDataViewModelFactory.GetItemsListDetailViewModels ();

			return new ObservableCollection<RFItemsListDetailDataModel>(dataModels);
		}

		/// <summary>
		/// Created on first access and kept, so the saved GroupBy survives for the life of this
		/// view model.
		/// </summary>
		public override ReportDataViewProperties<RFItemsListDetailDataModel> BaseDataViewProperties
		{
			get
			{
				if (_dataViewProperties == null)
				{
					_dataViewProperties = new ItemsListDetailDataViewProperties();
				}

				return _dataViewProperties;
			}
		}

		protected override void OnSorting()
		{
			// With a single location there is nothing to group by location, so the saved GroupBy
			// is ignored and Item is used.
			var itemGroupBy = RFDataViewModelFactory.IsMultipleLocations ? ((ItemsListDetailDataViewProperties)BaseDataViewProperties).GroupBy : ItemGroupBy.Item;

			// A user sort is kept but gets the grouping keys in front of it; with no sort at all
			// the default sorting applies instead.
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				// Example: grouped by Location with multiple locations and a user sort on
				// quantity, the result is Location.Identifier, Item.ItemNumber, quantity; grouped
				// by Item it is Item.ItemNumber, Location.Identifier, quantity.
				var sortProperty_1st = itemGroupBy == ItemGroupBy.Location ? "Location.Identifier" : "Item.ItemNumber";

				var sortProperty_2nd = itemGroupBy == ItemGroupBy.Location ? "Item.ItemNumber" : "Location.Identifier";

				// A key already present anywhere in the list is left where it is rather than moved
				// to the front.
				if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty_1st))
				{
					DataCollectionView.SortDescriptions.Insert(0, new SortDescription(sortProperty_1st, ListSortDirection.Ascending));
				}

				// The second key is added only for multiple locations, so a single-location report
				// sorts just by item number ahead of the user's sort.
				if (RFDataViewModelFactory.IsMultipleLocations && !DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty_2nd))
				{
					DataCollectionView.SortDescriptions.Insert(1, new SortDescription(sortProperty_2nd, ListSortDirection.Ascending));
				}
			}
			else
			{
				DefaultSortingWhenNoSorting();
			}

			// Runs after sorting so the display and price fields match the grouping that was just
			// applied.
			PreSetModel(DataCollectionView, itemGroupBy, FilterPropertyProvider.SellingPriceType, FilterPropertyProvider.BuyingPriceType);
		}

		/// <summary>
		/// Item number first, then location identifier only when there are multiple locations.
		/// </summary>
		public override SortDescriptionCollection GetDefaultSorting()
		{
			var sortDescriptionCollection = new SortDescriptionCollection();
			
			sortDescriptionCollection.Add(new SortDescription("Item.ItemNumber", ListSortDirection.Ascending));
			if (RFDataViewModelFactory.IsMultipleLocations)
			{
				sortDescriptionCollection.Add(new SortDescription("Location.Identifier", ListSortDirection.Ascending));
			}

			return sortDescriptionCollection;
		}

		private ItemsListDetailAdditionalFilters _additionalFiltersView;

		/// <summary>
		/// Passes this view model so the window can reach FilterPropertyProvider and its
		/// ItemFilterGroup.
		/// </summary>
		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				if (_additionalFiltersView == null)
				{
					_additionalFiltersView = new ItemsListDetailAdditionalFilters(this);
				}
				return _additionalFiltersView;
			}
		}

		private IRibbonControl _primaryFilterView;
		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new ItemsListDetailFilterRibbonView(this);
				}
				return _primaryFilterView;
			}
		}

		/// <summary>
		/// Resets the report-specific filters, including the custom-list group, before the base
		/// reset runs.
		/// </summary>
		public override void ResetFilters()
		{
			FilterPropertyProvider.ResetFilters();

			base.ResetFilters();
		}

		#region FilterPropertyProvider
		public override ReportFilterProperties<RFItemsListDetailDataModel> BaseFilterProperties
		{
			get { return FilterPropertyProvider; }
		}

		private ItemsListDetailFilterProperties _itemsListDetailFilterProperties;
		/// <summary>
		/// One instance is created on first access and reused, so the filter window, BuildFilters
		/// and PreSetModel all see the same settings.
		/// </summary>
		public ItemsListDetailFilterProperties FilterPropertyProvider
		{
			get
			{
				if (_itemsListDetailFilterProperties == null)
				{
					_itemsListDetailFilterProperties = new ItemsListDetailFilterProperties();
				}
				return _itemsListDetailFilterProperties;
			}
		}
		#endregion
		
		protected override void OnDataCollectionRegenerated()
		{
			base.OnDataCollectionRegenerated();

			// Repeats the grouping choice from OnSorting so freshly loaded rows get the same
			// derived fields.
			var itemGroupBy = RFDataViewModelFactory.IsMultipleLocations ? ((ItemsListDetailDataViewProperties)BaseDataViewProperties).GroupBy : ItemGroupBy.Item;
			PreSetModel(DataCollectionView, itemGroupBy, FilterPropertyProvider.SellingPriceType, FilterPropertyProvider.BuyingPriceType);
		}

		/// <summary>
		/// Each element is cast to RFItemsListDetailDataModel, so the collection must contain only
		/// that type or the loop throws.
		/// </summary>
		private void PreSetModel(IEnumerable models, ItemGroupBy groupBy, SellPriceType sellPriceType, BuyPriceType buyPriceType)
		{
			foreach (RFItemsListDetailDataModel dataModel in models)
			{
				switch (groupBy)
				{
					// Under Item grouping each row shows its location's identifier and name; under
					// any other grouping it shows the item's own number and name.
					case ItemGroupBy.Item:
						dataModel.ItemNumberOrLocationId = dataModel.Location.Identifier;
						dataModel.ItemNameOrLocationName = dataModel.Location.Name;
						break;
						default:
						dataModel.ItemNumberOrLocationId = dataModel.ItemNumber;
						dataModel.ItemNameOrLocationName = dataModel.ItemName;
						break;
				}		

				// A sell price type outside the three listed cases leaves CurrentPrice as it was.
				switch (sellPriceType)
				{
					case SellPriceType.AsRecorded:
						dataModel.CurrentPrice = dataModel.SellPriceAsRecorded;
						break;
					case SellPriceType.TaxInclusive:
						dataModel.CurrentPrice = dataModel.SellPriceTaxInclusive;
						break;
					case SellPriceType.TaxExclusive:
						dataModel.CurrentPrice = dataModel.SellPriceTaxExclusive;
						break;
				}

				// Only the inclusive and exclusive cases set LastBuyPrice; any other value leaves
				// it unchanged.
				switch (buyPriceType)
				{
					case BuyPriceType.TaxInclusive:
						dataModel.LastBuyPrice = dataModel.LastBuyPriceInclusive;
						break;
					case BuyPriceType.TaxExclusive:
						dataModel.LastBuyPrice = dataModel.LastBuyPriceExclusive;
						break;
				}				

			}
		}
	}
}
