/*
 * Drives the item transactions report view. The constructor disables the location columns unless
 * the product is Horticentre, and wires four footer handlers. Group footers sum Debit or Credit
 * over their own rows. Grand-total footers sum through Helper.CalcSum. SetBaseReportFields shows
 * the view model's date range. Drilldown works in two steps: IsCellDrilldownEnable decides whether
 * a cell is clickable, then OnReportDrilldown runs similar per-column checks before it opens the
 * business event behind the clicked row.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounting;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
	public partial class ItemTransactionsView : ReportView
	{
		#region Properties

		/// <summary>
		/// Casts the base view model to this report's type. The result is null when the base model
		/// is missing or of another type, which is why SetBaseReportFields checks for null first.
		/// </summary>
		protected ItemTransactionsDataViewModel DataViewModel => base.DataViewModel as ItemTransactionsDataViewModel;

		#endregion

		#region Constructor / Initialisation

		public ItemTransactionsView()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because that call creates the named columns
			// (such as clmLocationId) that this method disables.
			InitializeReportColumnHeaders();
			// Group footers and grand-total footers are computed and formatted differently, so
			// each total gets its own handler.
			totalDebitFooter.Calc += OnSumTotalDebit;
			totalCreditFooter.Calc += OnSumTotalCredit;
			grandTotalDebitFooter.Calc += GT_Footer_Debit_Calc;
			grandTotalCreditFooter.Calc += GT_Footer_Credit_Calc;
		}

		private void InitializeReportColumnHeaders()
		{
			// Only the Horticentre product keeps the location id and name columns enabled; every
			// other product code disables both.
			var horticentreEnabled = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Horticentre;
			if (!horticentreEnabled)
			{
				clmLocationId.IsEnabled = false;
				clmLocationName.IsEnabled = false;
			}
		}

		private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A null group makes the whole expression null, and "?? 0" turns that into zero, so
			// the footer shows a zero amount rather than nothing. For example, rows with Debit
			// 10.50 and 4.25 pass 14.75 to CurrencyConverter.
			var total = e.Group?.Items.Cast<RFItemTransactionsDataModel>().Sum(a => a.Debit);
			e.CalculationOutput = CurrencyConverter.Convert(total ?? 0);
		}

		private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Same as the debit footer but over Credit; a null group again yields a converted
			// zero.
			var total = e.Group?.Items.Cast<RFItemTransactionsDataModel>().Sum(a => a.Credit);
			e.CalculationOutput = CurrencyConverter.Convert(total ?? 0);
		}

		private void GT_Footer_Debit_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Unlike the group footers, a null group leaves CalculationOutput unset instead of
			// writing zero.
			if (e.Group == null)
			{
				return;
			}
			// Helper.CalcSum receives the group and the property name "Debit". The "c" format then
			// renders the sum as a currency string in the current culture.
			var result = Helper.CalcSum(e.Group, "Debit");
			e.CalculationOutput = result.ToString("c");
		}

		private void GT_Footer_Credit_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
			{
				return;
			}
			// Mirrors the debit grand total, using the "Credit" property name.
			var result = Helper.CalcSum(e.Group, "Credit");
			e.CalculationOutput = result.ToString("c");
		}
		#endregion

		#region ViewBase
		protected override void SetBaseReportFields()
		{
			// Without the typed view model there are no dates to show, so the date range field
			// keeps its current state.
			if (DataViewModel == null)
				return;

			ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
			// A missing date becomes an empty string. With no start date, for example, the text
			// starts with " To " followed by the end date.
			var startDate = DataViewModel.StartDate.HasValue ? DataViewModel.StartDate.Value.ToShortDateString() : string.Empty;
			var endDate = DataViewModel.EndDate.HasValue ? DataViewModel.EndDate.Value.ToShortDateString() : string.Empty;
			ReportDateRangeField.Text = $"{startDate} To {endDate}";
		}

		/// <summary>
		/// Only data-record drilldowns are handled; any other drilldown type is ignored.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
			{
				var dataRecordDrilldownArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
				if (dataRecordDrilldownArgs != null)
				{
					RFItemTransactionsDataModel dataModel = null;
					var columnHeader = string.Empty;
					// GetDrilldownCellDetails supplies the clicked column key and the row's model;
					// a false result means there is nothing to open.
					if (!GetDrilldownCellDetails(drillDownArgs, out columnHeader, out dataModel)) return;
					// Each case returns early when the clicked cell's value is empty, zero or
					// missing. DateOccurred, and any column key not listed here, goes straight on
					// to opening the event.
					switch (columnHeader)
					{
						case nameof(RFItemTransactionsDataModel.EventId):
							if (string.IsNullOrEmpty(dataModel.EventId)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Source):
							if (string.IsNullOrEmpty(dataModel.Source)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.DateOccurred):
							break;
						case nameof(RFItemTransactionsDataModel.Memo):
							if (string.IsNullOrEmpty(dataModel.Memo)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Debit):
							var debitAmount = dataModel.Debit;
							// A zero debit means the cell shows no amount, so clicking it does
							// nothing.
							if (debitAmount == 0M) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Credit):
							var creditAmount = dataModel.Credit;
							if (creditAmount == 0M) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.AllocationMemo):
							if (string.IsNullOrEmpty(dataModel.AllocationMemo)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.FormattedAccountNumber):
							if (string.IsNullOrEmpty(dataModel.FormattedAccountNumber)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.AccountName):
							if (string.IsNullOrEmpty(dataModel.AccountName)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.ItemNumber):
							if (string.IsNullOrEmpty(dataModel.ItemNumber)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.ItemName):
							if (string.IsNullOrEmpty(dataModel.ItemName)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.CategoryName):
							if (string.IsNullOrEmpty(dataModel.CategoryName)) { return; }
							break;
						// Job columns are keyed by a dotted path such as "Job.Identifier", and a
						// row with no Job never drills.
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Identifier):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.Identifier)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.SubJobOf):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.SubJobOf)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Name):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.Name)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Description):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.Description)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Contact):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.Contact)) { return; }
							break;
						// Percent completed needs only a Job to exist; its value is not checked.
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.PercentCompleted):
							if (dataModel.Job == null) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.StartDate):
							if (dataModel.Job == null) { return; }
							if (dataModel.Job.StartDate == null) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.EndDate):
							if (dataModel.Job == null) { return; }
							if (dataModel.Job.EndDate == null) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Manager):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.Manager)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.LinkedCustomerName):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.LinkedCustomerName)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.StatusText):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.StatusText)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Reimbursable):
							if (dataModel.Job == null) { return; }
							if (string.IsNullOrEmpty(dataModel.Job.Reimbursable)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.Quantity):
							var quantity = dataModel.Quantity;
							if (quantity == 0M) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.LocationId):
							// Location columns drill only for Horticentre, matching the columns
							// disabled in InitializeReportColumnHeaders.
							var horticentreEnabled = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Horticentre;
							if (!horticentreEnabled || string.IsNullOrEmpty(dataModel.LocationId)) { return; }
							break;
						case nameof(RFItemTransactionsDataModel.LocationName):
							// Reuses the variable declared in the LocationId case, because all
							// sections of a C# switch share one scope.
							horticentreEnabled = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Horticentre;
							if (!horticentreEnabled || string.IsNullOrEmpty(dataModel.LocationName)) { return; }
							break;
					}
					// Every column that passes its check opens the same view: the business event
					// for the row's BusEventId, whichever column was clicked.
					App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.BusEventId);
				}
			}
		}

		/// <summary>
		/// Returns true only for the listed columns whose value is present or non-zero. Rows of
		/// another model type, and unlisted columns, return false.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var model = dataModel as RFItemTransactionsDataModel;
			if (model != null)
			{
				switch (columnName)
				{
					case nameof(RFItemTransactionsDataModel.EventId):
						return !string.IsNullOrEmpty(model.EventId);
					case nameof(RFItemTransactionsDataModel.Source):
						return !string.IsNullOrEmpty(model.Source);
					case nameof(RFItemTransactionsDataModel.DateOccurred):
						// Here DateOccurred is enabled only when it is not null, while
						// OnReportDrilldown does not check it at all.
						return model.DateOccurred != null;
					case nameof(RFItemTransactionsDataModel.FormattedAccountNumber):
						return !string.IsNullOrEmpty(model.FormattedAccountNumber);
					case nameof(RFItemTransactionsDataModel.Memo):
						return !string.IsNullOrEmpty(model.Memo);
					case nameof(RFItemTransactionsDataModel.Debit):
						var debitAmount = model.Debit;
						return debitAmount != 0M;
					case nameof(RFItemTransactionsDataModel.Credit):
						var creditAmount = model.Credit;
						return creditAmount != 0M;
					case nameof(RFItemTransactionsDataModel.AllocationMemo):
						return !string.IsNullOrEmpty(model.AllocationMemo);
					// nameof yields only the member name, "ItemNumber", so using
					// RFWarrantyDataModel here still matches this report's column key.
					case nameof(RFWarrantyDataModel.ItemNumber):
						return !string.IsNullOrEmpty(model.ItemNumber);
					case nameof(RFWarrantyDataModel.ItemName):
						return !string.IsNullOrEmpty(model.ItemName);
					case nameof(RFItemTransactionsDataModel.CategoryName):
						return !string.IsNullOrEmpty(model.CategoryName);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Identifier):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.Identifier);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.SubJobOf):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.SubJobOf);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Name):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.Name);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Description):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.Description);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Contact):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.Contact);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.PercentCompleted):
						// Enabled whenever a Job exists, the same rule OnReportDrilldown applies.
						if (model.Job == null) { return false;}
						return true;
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.StartDate):
						if (model.Job == null) { return false; }
						return model.Job.StartDate != null;
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.EndDate):
						if (model.Job == null) { return false; }
						return model.Job.EndDate != null;
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Manager):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.Manager);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.LinkedCustomerName):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.LinkedCustomerName);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.StatusText):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.StatusText);
					case nameof(RFItemTransactionsDataModel.Job) + "." + nameof(RFJobDataModel.Reimbursable):
						if (model.Job == null) { return false; }
						return !string.IsNullOrEmpty(model.Job.Reimbursable);
					case nameof(RFItemTransactionsDataModel.Quantity):
						var quantity = model.Quantity;
						return quantity != 0M;
					case nameof(RFItemTransactionsDataModel.LocationId):
						// Location cells here depend only on the value; the Horticentre check is
						// applied in OnReportDrilldown.
						return !string.IsNullOrEmpty(model.LocationId);
					case nameof(RFItemTransactionsDataModel.LocationName):
						return !string.IsNullOrEmpty(model.LocationName);
				}
			}
			// Reached when the model cast fails or no case matches the column.
			return false;
		}
		#endregion
	}
}
