/*
 * Drives the price analysis report view. Construction replaces three column headers with localised
 * text when that text exists. SetBaseReportFields labels the custom list and custom field columns
 * from the data view model factory. IsCellDrilldownEnable and OnReportDrilldown use the same
 * column list and the same emptiness checks, so a cell is clickable exactly when a click on it
 * will act. The action opens the row's item in view-only mode.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
	public partial class PriceAnalysisView : ReportView
	{
		#region Properties

		/// <summary>
		/// Casts the base view model to this report's type; the result is null when the model is
		/// missing or of another type.
		/// </summary>
		private PriceAnalysisDataViewModel PriceAnalysisDataViewModel => base.DataViewModel as PriceAnalysisDataViewModel;

		#endregion

		#region Constructor / Initialisation

		public PriceAnalysisView()
		{
			InitializeComponent();
			InitializeReportColumnHeaders();
		}

		private void InitializeReportColumnHeaders()
		{
			#region Item No. Column

			// A null or empty localised text leaves the header defined in the markup unchanged.
			// The same rule applies to the name and description headers below.
			var itemNumberText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemNumber_Text");
			if (!string.IsNullOrEmpty(itemNumberText))
			{
				ItemNoColumn.Header = itemNumberText;
			}

			#endregion 

			#region Item Name Column

			var itemNameText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemName_Text");
			if (!string.IsNullOrEmpty(itemNameText))
			{
				ItemNameColumn.Header = itemNameText;
			}
			#endregion

			#region Description

			var itemDescriptionText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemDescription_Text");
			if (!string.IsNullOrEmpty(itemDescriptionText))
			{
				ItemDescColumn.Header = itemDescriptionText;
			}

			#endregion
		}

		#endregion

		#region ViewBase

		protected override void SetBaseReportFields()
		{
			// Custom list headers use the ListName of the returned label, while the custom field
			// headers below take the label value directly.
			ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(ProductSecurityArea.Items, ItemField.CustomList1).ListName;
			ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(ProductSecurityArea.Items, ItemField.CustomList2).ListName;
			ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(ProductSecurityArea.Items, ItemField.CustomList3).ListName;

			ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(ProductSecurityArea.Items, ItemField.CustomField1);
			ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(ProductSecurityArea.Items, ItemField.CustomField2);
			ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(ProductSecurityArea.Items, ItemField.CustomField3);
		}

		/// <summary>
		/// Rows of any other model type are never drillable.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var model = dataModel as RFPriceAnalysisDataModel;
			if (model == null)
				return false;

			switch (columnName)
			{
				case nameof(RFPriceAnalysisDataModel.ItemNumber):
				case nameof(RFPriceAnalysisDataModel.ItemName):
				case nameof(RFPriceAnalysisDataModel.CurrentPrice):
				case nameof(RFPriceAnalysisDataModel.CustomField1):
				case nameof(RFPriceAnalysisDataModel.CustomField2):
				case nameof(RFPriceAnalysisDataModel.CustomField3):
				case nameof(RFPriceAnalysisDataModel.CostBasis):
				case nameof(RFPriceAnalysisDataModel.GrossProfit):
				case nameof(RFPriceAnalysisDataModel.CustomList1):
				case nameof(RFPriceAnalysisDataModel.CustomList2):
				case nameof(RFPriceAnalysisDataModel.CustomList3):
				case nameof(RFPriceAnalysisDataModel.Margin):
				case nameof(RFPriceAnalysisDataModel.Markup):
				case nameof(RFPriceAnalysisDataModel.ItemDescription):
					// Because && binds tighter than ||, each line pairs one column with its own
					// emptiness test. Appending string.Empty turns a null numeric value into "" so
					// it blocks drilldown, while a value such as 0 becomes "0" and stays
					// drillable. GrossProfit has no test, so it is always enabled.
					if (columnName == nameof(RFPriceAnalysisDataModel.ItemNumber) && string.IsNullOrEmpty(model.ItemNumber) ||
						columnName == nameof(RFPriceAnalysisDataModel.ItemName) && string.IsNullOrEmpty(model.ItemName) ||
						columnName == nameof(RFPriceAnalysisDataModel.CurrentPrice) && string.IsNullOrEmpty(model.CurrentPrice + string.Empty) ||
						columnName == nameof(RFPriceAnalysisDataModel.CostBasis) && string.IsNullOrEmpty(model.CostBasis + string.Empty) ||
						columnName == nameof(RFPriceAnalysisDataModel.Margin) && string.IsNullOrEmpty(model.Margin + string.Empty) ||
						columnName == nameof(RFPriceAnalysisDataModel.Markup) && string.IsNullOrEmpty(model.Markup + string.Empty) ||
						columnName == nameof(RFPriceAnalysisDataModel.ItemDescription) && string.IsNullOrEmpty(model.ItemDescription) ||
						columnName == nameof(RFPriceAnalysisDataModel.CustomList1) && string.IsNullOrEmpty(model.CustomList1) ||
						columnName == nameof(RFPriceAnalysisDataModel.CustomList2) && string.IsNullOrEmpty(model.CustomList2) ||
						columnName == nameof(RFPriceAnalysisDataModel.CustomList3) && string.IsNullOrEmpty(model.CustomList3) ||
						columnName == nameof(RFPriceAnalysisDataModel.CustomField1) && string.IsNullOrEmpty(model.CustomField1) ||
						columnName == nameof(RFPriceAnalysisDataModel.CustomField2) && string.IsNullOrEmpty(model.CustomField2) ||
						columnName == nameof(RFPriceAnalysisDataModel.CustomField3) && string.IsNullOrEmpty(model.CustomField3))
						return false;
					return true;
				// Columns outside the list are never drillable.
				default:
					return false;
			}
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
			{
				var dataRecordDrilldownArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
				if (dataRecordDrilldownArgs != null)
				{
					RFPriceAnalysisDataModel dataModel = null;
					var columnHeader = string.Empty;
					// When the cell details cannot be resolved, nothing is opened.
					if (!GetDrilldownCellDetails(drillDownArgs, out columnHeader, out dataModel)) return;
					switch (columnHeader)
					{
						case nameof(RFPriceAnalysisDataModel.ItemNumber):
						case nameof(RFPriceAnalysisDataModel.ItemName):
						case nameof(RFPriceAnalysisDataModel.CurrentPrice):
						case nameof(RFPriceAnalysisDataModel.CustomField1):
						case nameof(RFPriceAnalysisDataModel.CustomField2):
						case nameof(RFPriceAnalysisDataModel.CustomField3):
						case nameof(RFPriceAnalysisDataModel.CostBasis):
						case nameof(RFPriceAnalysisDataModel.GrossProfit):
						case nameof(RFPriceAnalysisDataModel.CustomList1):
						case nameof(RFPriceAnalysisDataModel.CustomList2):
						case nameof(RFPriceAnalysisDataModel.CustomList3):
						case nameof(RFPriceAnalysisDataModel.Margin):
						case nameof(RFPriceAnalysisDataModel.Markup):
						case nameof(RFPriceAnalysisDataModel.ItemDescription):
							// Repeats the check from IsCellDrilldownEnable, so a column or test
							// added there must be added here as well to keep click behaviour and
							// enablement in step.
							if (columnHeader == nameof(RFPriceAnalysisDataModel.ItemNumber) && string.IsNullOrEmpty(dataModel.ItemNumber) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.ItemName) && string.IsNullOrEmpty(dataModel.ItemName) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CurrentPrice) && string.IsNullOrEmpty(dataModel.CurrentPrice + string.Empty) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CostBasis) && string.IsNullOrEmpty(dataModel.CostBasis + string.Empty) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.Margin) && string.IsNullOrEmpty(dataModel.Margin + string.Empty) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.Markup) && string.IsNullOrEmpty(dataModel.Markup + string.Empty) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.ItemDescription) && string.IsNullOrEmpty(dataModel.ItemDescription) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CustomList1) && string.IsNullOrEmpty(dataModel.CustomList1) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CustomList2) && string.IsNullOrEmpty(dataModel.CustomList2) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CustomList3) && string.IsNullOrEmpty(dataModel.CustomList3) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CustomField1) && string.IsNullOrEmpty(dataModel.CustomField1) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CustomField2) && string.IsNullOrEmpty(dataModel.CustomField2) ||
								columnHeader == nameof(RFPriceAnalysisDataModel.CustomField3) && string.IsNullOrEmpty(dataModel.CustomField3))
								return;
							// Every listed column opens the same item window by the row's Id,
							// read-only, whichever column was clicked.
							RFDataViewModelFactory.ShowUIWindow(UIViewType.Item, typeof(IItem), dataModel.Id, EditMode.ViewOnly);
							break;
					}
				}
			}
		}

		#endregion
	}
}
