/*
 * The view lays out the inventory count sheet report, sets its localised column headers and picks
 * which windows open on drill-down. The grouping mode in _groupBy is the state its methods share.
 * The constructor sets it from whether there are multiple locations. The data-context handler then
 * overwrites it from the report options and rebuilds the collection view's grouping. Drill-down
 * reads it to decide whether the Id and Name cells open a location or an item. With multiple
 * locations, each group footer shows the sum of that group's OnHand values.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
	/// <summary>
	/// This class is the Inventory Count Sheet report view
	/// </summary>
	public partial class InventoryCountSheetView : ReportView
	{
		/// <summary>
		/// The mode starts as Item, becomes OnlyItem for a single location, and is later replaced
		/// by the GroupBy value in the report options.
		/// </summary>
		private ItemGroupBy _groupBy;

		private InventoryCountSheetDataViewModel InventoryDataViewModel
		{
			get
			{
				// The result is null when the data view model is of another type.
				return this.DataViewModel as InventoryCountSheetDataViewModel;
			}
		}

		public InventoryCountSheetView()
		{
			this.InitializeComponent();
			this._groupBy = ItemGroupBy.Item;

			// With a single location there is nothing to group items by, so the "Item" group is
			// dropped and no footer total is wired. SingleOrDefault returns null when no group
			// matches, and then nothing is removed.
			if (DataModelsService.RFDataViewModelFactory.IsMultipleLocations)
			{
				QtyTotal.Calc += new GroupFooterTextCalcEventHandler(this.QtyTotal_Calc);
			}
			else
			{
				_groupBy = ItemGroupBy.OnlyItem;
				var groups = Groups.SingleOrDefault(g => g.PropertyName == "Item");
				if (groups != null)
				{
					Groups.Remove(groups);
				}
			}

			// Set the column names.
			this.InitializeReportColumnHeaders();
		}

		/// <summary>
		/// When grouping by Item, each row under an item group is a location, so the Id and Name
		/// headers name location fields. In every other mode the rows are items. Each header is
		/// replaced only when the localised lookup returns non-empty text, so otherwise the header
		/// already in the markup stays.
		/// </summary>
		private void InitializeReportColumnHeaders()
		{
			string localisedIdHeader = string.Empty;
			string localisedNameHeader = string.Empty;
			if (_groupBy == ItemGroupBy.Item)
			{
				localisedIdHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_LocationId_Text");
				localisedNameHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_LocationName_Text");
			}
			else if (_groupBy == ItemGroupBy.Location)
			{
				localisedIdHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemNumber_Text");
				localisedNameHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemName_Text");
			}
			else
			{
				localisedIdHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemNumber_Text");
				localisedNameHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemName_Text");
			}

			if (!string.IsNullOrEmpty(localisedIdHeader))
			{
				this.IdColumn.Header = localisedIdHeader;
			}

			if (!string.IsNullOrEmpty(localisedNameHeader))
			{
				this.NameColumn.Header = localisedNameHeader;
			}

			string localisedOnHandHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_OnHand_Text");
			if (!string.IsNullOrEmpty(localisedOnHandHeader))
			{
				this.OnHandColumn.Header = localisedOnHandHeader;
			}

			string localisedUnitsHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_Units_Text");
			if (!string.IsNullOrEmpty(localisedUnitsHeader))
			{
				this.UnitsColumn.Header = localisedUnitsHeader;
			}

			string localisedFirstCountHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_FirstCount_Text");
			if (!string.IsNullOrEmpty(localisedFirstCountHeader))
			{
				this.FirstCountColumn.Header = localisedFirstCountHeader;
			}

			string localisedSecondCountHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_SecondCount_Text");
			if (!string.IsNullOrEmpty(localisedSecondCountHeader))
			{
				this.SecondCountColumn.Header = localisedSecondCountHeader;
			}

			string localisedItemDescriptionHeader = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemDescription_Text");
			if (!string.IsNullOrEmpty(localisedItemDescriptionHeader))
			{
				this.ItemDescColumn.Header = localisedItemDescriptionHeader;
			}
		}

		/// <summary>
		/// The footer text is the sum of OnHand over the group's rows, formatted by
		/// QuantityConverter. For example, rows of 3, 5 and 2 give 10. A null or empty group leaves
		/// CalculationOutput unset.
		/// </summary>
		private void QtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0) return;
			var SumOnHand = e.Group.Items.Cast<RFInventoryCountSheetDataModel>().Sum(s => s.OnHand);
			e.CalculationOutput = QuantityConverter.Convert(SumOnHand, null);
		}

		protected override void SetBaseReportFields()
		{
			// Each header comes from the factory with a first argument of 1 and indexes 0 to 2,
			// one per list or field column.
			ItemCustomList1.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
			ItemCustomList2.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
			ItemCustomList3.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;
			ItemCustomField1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
			ItemCustomField2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
			ItemCustomField3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
		}

		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnViewDataContextChanged(e);
			var repOption = this.InventoryDataViewModel.ReportDataViewProperties as InventoryCountSheetDataViewProperties;
			// Regrouping happens only when groups exist and the options are count-sheet options.
			// Otherwise the headers and mode set in the constructor stay.
			if (this.Groups != null && this.Groups.Any() && repOption != null)
			{
				var groupBy = repOption.GroupBy;
				switch (groupBy)
				{
					case ItemGroupBy.Item:
						this.IdColumn.Header = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_LocationId_Text");
						this.NameColumn.Header = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_LocationName_Text");
						_groupBy = ItemGroupBy.Item;
						// The first group is retargeted in place rather than replaced, so the same
						// group object regroups by the chosen property.
						Groups[0].PropertyName = "Item";
						break;
					case ItemGroupBy.Location:
						this.IdColumn.Header = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemNumber_Text");
						this.NameColumn.Header = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemName_Text");
						_groupBy = ItemGroupBy.Location;
						Groups[0].PropertyName = "Location";
						break;
					default:
						// Any other option sets OnlyItem but leaves the headers and the first
						// group's property name unchanged.
						_groupBy = ItemGroupBy.OnlyItem;
						break;
				}

				// DeferRefresh holds back the list's refresh until the block ends. The clear and
				// re-add therefore cause one refresh instead of one per change.
				using (ReportDataListView.Items.DeferRefresh())
				{
					// The view's group descriptions are cleared and rebuilt from Groups so they
					// match the property name just set.
					InventoryDataViewModel.DataCollectionView.GroupDescriptions.Clear();
					foreach (var group in Groups)
					{
						this.InventoryDataViewModel.DataCollectionView.GroupDescriptions.Add(group);
					}
				}
				this.UpdateGroupStyles(false);
			}			
		}

		/// <summary>
		/// A cell allows drill-down only on count-sheet rows. BlankField never does. Each listed
		/// column does only when its value is non-empty, and any other column does when its name is
		/// not blank.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var data = dataModel as RFInventoryCountSheetDataModel;
			if (data == null)
			{
				return false;
			}

			switch (columnName)
			{
				case "BlankField":
					return false;
				case "ItemNumberOrLocationId":
				case "ItemNameOrLocationName":
				case "OnHand":
				case "Units":
				case "ItemDescription":
				case "CustomList1":
				case "CustomList2":
				case "CustomList3":
				case "CustomField1":
				case "CustomField2":
				case "CustomField3":
					if ((columnName == "ItemNumberOrLocationId" && string.IsNullOrEmpty(data.ItemNumberOrLocationId)) ||
						(columnName == "ItemNameOrLocationName" && string.IsNullOrEmpty(data.ItemNameOrLocationName)) ||
						(columnName == "OnHand" && string.IsNullOrEmpty(data.OnHand.ToString())) ||
						(columnName == "Units" && string.IsNullOrEmpty(data.Units)) ||
						(columnName == "ItemDescription" && string.IsNullOrEmpty(data.ItemDescription)) ||
						(columnName == "CustomList1" && string.IsNullOrEmpty(data.CustomList1)) ||
						(columnName == "CustomList2" && string.IsNullOrEmpty(data.CustomList2)) ||
						(columnName == "CustomList3" && string.IsNullOrEmpty(data.CustomList3)) ||
						(columnName == "CustomField1" && string.IsNullOrEmpty(data.CustomField1)) ||
						(columnName == "CustomField2" && string.IsNullOrEmpty(data.CustomField2)) ||
						(columnName == "CustomField3" && string.IsNullOrEmpty(data.CustomField3)))
					{
						return false;
					}
					return true;
				default:
					return !columnName.IsBlank();
			}
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// There are two kinds of drill-down. A data cell opens a window chosen by its column,
			// and a group header opens one chosen by the group object's type.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				string columnName;
				RFInventoryCountSheetDataModel dataRecord;
				// When the cell details cannot be resolved, nothing opens.
				if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataRecord))
				{
					return;
				}

				if (columnName == "BlankField")
				{
					return;
				}

				Type dataType = null;
				int id = 0;
				object[] parameterList = null;
				UIViewType uiViewType = UIViewType.Undefined;
				EditMode editMode = EditMode.Undefined;
				// OnHand opens stock details for the row's item, with no edit mode.
				if (columnName == "OnHand")
				{
					uiViewType = UIViewType.ItemStockDetailsResultView;
					editMode = EditMode.Undefined;
					id = dataRecord.ItemId;
				}
				else if (columnName == "ItemNumberOrLocationId" || columnName == "ItemNameOrLocationName")
				{
					editMode = EditMode.Retail;
					// Under Item grouping the rows are locations, so the Id and Name cells open
					// the location. A null LocationId becomes 0. In the other modes they open the
					// item.
					if (_groupBy == ItemGroupBy.Item)
					{
						uiViewType = UIViewType.LocationView;
						id = dataRecord.LocationId ?? 0;
					}
					else
					{
						uiViewType = UIViewType.ItemDetailedView;
						id = dataRecord.ItemId;
					}
				}
				else
				{
					// Every other column opens the item's detailed view.
					uiViewType = UIViewType.ItemDetailedView;
					editMode = EditMode.Retail;
					id = dataRecord.ItemId;
				}

				// The data type and parameter list stay null for every data-cell case.
				DataModelsService.RFDataViewModelFactory.ShowUIWindow(uiViewType, dataType, id, editMode, parameterList);
			}
			else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				RFInventoryCountSheetDataModel inventoryDataModel = null;
				var drillDownRecord = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
				// The ids come from the model returned for the header, and the header's
				// GroupByItem type decides which window opens.
				if (!this.GetDrilldownGroupHeader(drillDownArgs, out inventoryDataModel))
				{
					return;
				}

				if (drillDownRecord != null && drillDownRecord.GroupByItem is RFInventoryCountSheetLocationDataModel)
				{
					// A location group header opens that location's window, typed as ILocation.
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.LocationView, typeof(ILocation), inventoryDataModel.LocationId, EditMode.Retail, null);
				}
				else if (drillDownRecord != null && drillDownRecord.GroupByItem is RFInventoryCountSheetItemDataModel)
				{
					// An item group header opens the item's detailed view, typed as IItem.
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemDetailedView, typeof(IItem), inventoryDataModel.ItemId, EditMode.Retail, null);
				}
			}
		}
	}
}
