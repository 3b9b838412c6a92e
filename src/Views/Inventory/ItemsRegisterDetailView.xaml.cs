/*
 * Backs an inventory register report whose detail rows are grouped by item. The constructor hides
 * the location columns outside warehousing products and attaches the group footer handlers.
 * SetBaseReportFields then fills in the date range and the custom list and field headers from the
 * data model factory. IsCellDrilldownEnable and the data-record branch of OnReportDrilldown apply
 * the same per-column emptiness rules, so change them together. A cell that passes those rules
 * opens an item card, an item movement report, a location card or the row's business event,
 * depending on its column.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Reflection;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Reports.App;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
	public partial class ItemsRegisterDetailView : ReportView
	{
		/// <summary>
		/// Yields null when DataViewModel is some other type, so callers that dereference it depend
		/// on this report being bound to an ItemsRegisterDetailDataViewModel.
		/// </summary>
		private ItemsRegisterDetailDataViewModel ItemsRegisterDataViewModel
		{
			get { return DataViewModel as ItemsRegisterDetailDataViewModel; }
		}

		public ItemsRegisterDetailView()
		{
			// The XAML-created columns and footer elements used below exist only after this call.
			InitializeComponent();
			
			InitializeReportColumnHeaders();

			// Each handler runs once per group footer and writes its text to e.CalculationOutput.
			qtyChangedTotal.Calc += QtyChangedTotal_Calc;
			amountTotal.Calc += AmountTotal_Calc;
			totalText.Calc += totalTextString;
		}

		protected override void SetBaseReportFields()
		{
			// Both StartDate and EndDate must be set here, because reading .Value on an empty
			// nullable throws InvalidOperationException.
			SetReportYearRangeField(ItemsRegisterDataViewModel.StartDate.Value.ToShortDateString(), ItemsRegisterDataViewModel.EndDate.Value.ToShortDateString());

			// The second argument 0..2 selects custom list 1..3, and the first argument is the
			// same for all three. List headers go through GetColumn(this), while the field headers
			// below are set on the columns directly.
			ItemCustomList1.GetColumn(this).Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
			ItemCustomList2.GetColumn(this).Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
			ItemCustomList3.GetColumn(this).Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;

			ItemCustomFld1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
			ItemCustomFld2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
			ItemCustomFld3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
		}

		private void InitializeReportColumnHeaders()
		{
			var productProfile = DataModelsService.RFDataViewModelFactory.ProductProfile;
			// Every product except Warehousing gets both location columns disabled.
			if (productProfile.ProductCode != ProductCode.Warehousing)
			{
				clmLocationId.IsEnabled = false;
				clmLocationName.IsEnabled = false;
			}
		}

		private void totalTextString(object sender, GroupFooterTextCalcEventArgs e)
		{
			// The group name must be an RFItemsRegisterDetailSubDataModel, or the cast throws. For
			// an item named "Bolt" the footer reads "Bolt Total:".
			var name = ((RFItemsRegisterDetailSubDataModel)e.Group.Name).ItemName;
			e.CalculationOutput = string.Format("{0} Total:", name);
		}

		private void QtyChangedTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Sums QuantityChanged over every detail row in the group, and the result is printed
			// with default ToString formatting.
			var totalQtyChanged = e.Group.Items.Cast<RFItemsRegisterDetailDataModel>().Sum(a => a.QuantityChanged);
			e.CalculationOutput = (totalQtyChanged).ToString();
		}

		private void AmountTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Reads Amount.Value on every row, then rounds the sum to two places with midpoint
			// away from zero. For example, 10.005 becomes 10.01, not the banker's-rounding 10.00,
			// before it is formatted as currency.
			var totalAmount = decimal.Round(e.Group.Items.Cast<RFItemsRegisterDetailDataModel>().Sum(a => a.Amount.Value), 2, MidpointRounding.AwayFromZero);
			e.CalculationOutput = totalAmount.FormatCurrency();
		}

		/// <summary>
		/// Only detail rows can be drilled into; any other model, such as a group row, returns
		/// false. Text columns need a non-empty value, and StandardCost needs a value. Job-based
		/// columns need a Job, and PercentCompleted, StatusText and Reimbursable are enabled
		/// whenever a Job exists. Any other non-blank column name is enabled.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			if (dataModel is RFItemsRegisterDetailDataModel)
			{
				var detailModel = dataModel as RFItemsRegisterDetailDataModel;
				var isJobEmpty = detailModel.Job == null;
				switch (columnName)
				{
					case "CustomList1":
						return !string.IsNullOrEmpty(detailModel.CustomList1);
					case "CustomList2":
						return !string.IsNullOrEmpty(detailModel.CustomList2);
					case "CustomList3":
						return !string.IsNullOrEmpty(detailModel.CustomList3);
					case "ItemDescription":
						return !string.IsNullOrEmpty(detailModel.ItemDescription);
					case "CustomField1":
						return !string.IsNullOrEmpty(detailModel.CustomField1);
					case "CustomField2":
						return !string.IsNullOrEmpty(detailModel.CustomField2);
					case "CustomField3":
						return !string.IsNullOrEmpty(detailModel.CustomField3);
					case "Category":
						return !string.IsNullOrEmpty(detailModel.Category);
					case "AllocationMemo":
						return !string.IsNullOrEmpty(detailModel.AllocationMemo);
					case "AverageCost":
						return !string.IsNullOrEmpty(detailModel.AverageCost);
					case "StandardCost":
						return detailModel.StandardCost != null;
					case "Job.Identifier":
						if (isJobEmpty)
						{
							return false;
						}
						return !string.IsNullOrEmpty(detailModel.Job.Identifier);
					case "Job.Name":
						if (isJobEmpty)
						{
							return false;
						}
						return !string.IsNullOrEmpty(detailModel.Job.Name);
					case "Job.SubJobOf":
						if (isJobEmpty)
						{
							return false;
						}
						return !string.IsNullOrEmpty(detailModel.Job.SubJobOf);
					case "Job.Description":
						if (isJobEmpty)
						{
							return false;
						}
						return !string.IsNullOrEmpty(detailModel.Job.Description);
					case "Job.Contact":
						if (isJobEmpty)
						{
							return false;
						}
						return !string.IsNullOrEmpty(detailModel.Job.Contact);
					case "Job.PercentCompleted":
						if (isJobEmpty)
						{
							return false;
						}
						return true;
					case "Job.StartDate":
						if (isJobEmpty)
						{
							return false;
						}
						return detailModel.Job.StartDate != null;
					case "Job.EndDate":
						if (isJobEmpty)
						{
							return false;
						}
						return detailModel.Job.EndDate != null;
					case "Job.Manager":
						if (isJobEmpty)
						{
							return false;
						}
						return !string.IsNullOrEmpty(detailModel.Job.Manager);
					case "Job.LinkedCustomerName":
						if (isJobEmpty)
						{
							return false;
						}
						return !string.IsNullOrEmpty(detailModel.Job.LinkedCustomerName);
					case "StatusText":
						if (isJobEmpty)
						{
							return false;
						}
						return true;
					case "Reimbursable":
						if (isJobEmpty)
						{
							return false;
						}
						return true;
					default:
						return !columnName.IsBlank();
				}
			}
			return false;
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Group headers and data records take separate paths, and other drilldown types do
			// nothing.
			if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				RFItemsRegisterDetailDataModel RFItemsRegisterDetailDataModel = null;
				var drilldownArgument = (drillDownArgs as ReportGroupHeaderDrilldownEventArgs);
				// Fills the row model behind the clicked header and stops if none can be obtained.
				if (!this.GetDrilldownGroupHeader<RFItemsRegisterDetailDataModel>(drillDownArgs, out RFItemsRegisterDetailDataModel))
				{
					return;
				}
				if (drilldownArgument == null)
				{
					return;
				}
				// Only an item sub-group header opens the item card for editing, using the ItemId
				// of the row found above.
				if (drilldownArgument.GroupByItem is RFItemsRegisterDetailSubDataModel)
				{
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemCard, typeof(IItem), RFItemsRegisterDetailDataModel.ItemId, EditMode.Edit);
				}
				return;
			}

			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{

				RFItemsRegisterDetailDataModel RFItemsRegisterDetailDataModel = null;
				var columnName = string.Empty;
				// Supplies both the clicked column's name and the row model; without both, nothing
				// opens.
				if (!this.GetDrilldownCellDetails<RFItemsRegisterDetailDataModel>(drillDownArgs, out columnName, out RFItemsRegisterDetailDataModel))
				{
					return;
				}
				var isJobEmpty = RFItemsRegisterDetailDataModel.Job == null;
				// Repeats the IsCellDrilldownEnable checks, so an empty or missing value returns
				// without opening anything. Columns not listed here pass straight through to the
				// routing below.
				switch (columnName)
				{
					case "CustomList1":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.CustomList1))
						{
							return;
						}
						break;
					case "CustomList2":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.CustomList2))
						{
							return;
						}
						break;
					case "CustomList3":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.CustomList3))
						{
							return;
						}
						break;
					case "ItemDescription":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.ItemDescription))
						{
							return;
						}
						break;
					case "CustomField1":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.CustomField1))
						{
							return;
						}
						break;
					case "CustomField2":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.CustomField2))
						{
							return;
						}
						break;
					case "CustomField3":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.CustomField3))
						{
							return;
						}
						break;
					case "Category":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Category))
						{
							return;
						}
						break;
					case "AllocationMemo":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.AllocationMemo))
						{
							return;
						}
						break;
					case "AverageCost":
						if (string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.AverageCost))
						{
							return;
						}
						break;
					case "StandardCost":
						if (RFItemsRegisterDetailDataModel.StandardCost == null)
						{
							return;
						}
						break;
					case "Job.Identifier":
						if (isJobEmpty || string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Job.Identifier))
						{
							return;
						}
						break;
					case "Job.Name":
						if (isJobEmpty || string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Job.Name))
						{
							return;
						}
						break;
					case "Job.SubJobOf":
						if (isJobEmpty || string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Job.SubJobOf))
						{
							return;
						}
						break;
					case "Job.Description":
						if (isJobEmpty || string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Job.Description))
						{
							return;
						}
						break;
					case "Job.Contact":
						if (isJobEmpty || string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Job.Contact))
						{
							return;
						}
						break;
					case "Job.PercentCompleted":
						if (isJobEmpty)
						{
							return;
						}
						break;
					case "Job.StartDate":
						if (isJobEmpty || !RFItemsRegisterDetailDataModel.Job.StartDate.HasValue)
						{
							return;
						}
						break;
					case "Job.EndDate":
						if (isJobEmpty || !RFItemsRegisterDetailDataModel.Job.EndDate.HasValue)
						{
							return;
						}
						break;
					case "Job.Manager":
						if (isJobEmpty || string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Job.Manager))
						{
							return;
						}
						break;
					case "Job.LinkedCustomerName":
						if (isJobEmpty || string.IsNullOrEmpty(RFItemsRegisterDetailDataModel.Job.LinkedCustomerName))
						{
							return;
						}
						break;
					case "StatusText":
						if (isJobEmpty)
						{
							return;
						}
						break;
					case "Reimbursable":
						if (isJobEmpty)
						{
							return;
						}
						break;
				}
				// The routing below matches columns by names taken from property expressions, and
				// a blank name matches nothing useful.
				if (columnName.IsBlank())
				{
					return;
				}
				else if (columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, double>(dm => dm.StartQuantity) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, IAmount>(dm => dm.Amount) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, double?>(dm => dm.OnHandQuantity) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, decimal?>(dm => dm.CurrentValue))
				{
					// Clicks on the quantity, amount and value columns open the item movement
					// report, view-only. It uses the TODATE and FROMDATE report parameters, which
					// default to today and to the first day of the current month. The two dates
					// are passed to the window as toDate, then fromDate.
					var toDate = DataViewModel.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
					var fromDate = DataViewModel.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
					var args = new object[] { toDate, fromDate };
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemMovementReport, typeof(IItem), RFItemsRegisterDetailDataModel.ItemId, EditMode.ViewOnly, args);
				}
				else if (columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.ItemDescription) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.CustomList1) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.CustomList2) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.CustomList3) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.AverageCost) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, decimal?>(dm => dm.StandardCost) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.CustomField1) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.CustomField2) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.CustomField3))
				{
					// Descriptive item columns open the item card in edit mode.
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemCard, typeof(IItem), RFItemsRegisterDetailDataModel.ItemId, EditMode.Edit);
				}
				else if (columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.LocationIdentifier) || columnName == ObjectDescriber.GetName<RFItemsRegisterDetailDataModel, string>(dm => dm.LocationName))
				{
					// A location window opens only when LocationId is positive; otherwise the
					// click does nothing.
					if (RFItemsRegisterDetailDataModel.LocationId > 0)
					{
						DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.LocationCard, typeof(ILocation), RFItemsRegisterDetailDataModel.LocationId, EditMode.ViewOnly);
					}
				}
				else
				{
					// Every remaining column, including all Job columns, StatusText, Category and
					// AllocationMemo, opens the business event behind the row. For example, a
					// click on Job.Name shows the event, not the job.
					RFDataViewModelFactory.ShowBusinessEventUIView(RFItemsRegisterDetailDataModel.BusinessEventId);
				}
				return;
			}
		}
	}
}
