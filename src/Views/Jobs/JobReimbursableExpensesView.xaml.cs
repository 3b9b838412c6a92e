/*
 * Code-behind for the reimbursable job expenses report. It totals rounded item costs in the group
 * footer and adds a reimbursement-status suffix to the title. It limits drill-down to non-empty
 * cells of four columns and sends record drill-downs to the business event view and job group
 * headers to the job window. It also reshapes exported text rows. The IsConsolidated flag turns
 * off header drill-down and blanks group headers in exported text.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
	public partial class JobReimbursableExpensesView : ReportView
	{
		protected JobReimbursableExpensesDataViewModel DataViewModel => base.DataViewModel as JobReimbursableExpensesDataViewModel;

		public JobReimbursableExpensesView()
		{
			InitializeComponent();
			// The handler is attached after InitializeComponent because grandTotal only exists
			// once the markup has been loaded.
			grandTotal.Calc += grandTotal_Calc;
		}

		private void grandTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// With no group the total stays 0 and is still shown as a formatted currency value.
			var sum = 0m;
			if (e.Group != null)
			{
				// Each cost is rounded to cents, with midpoints going away from zero, before
				// summing. For example, 0.005 + 0.005 gives 0.01 + 0.01 = 0.02, where rounding the
				// raw sum would give 0.01.
				sum = e.Group.Items.Cast<RFJobReimbursableExpensesDataModel>().Sum(a => Math.Round(a.Cost, 2, MidpointRounding.AwayFromZero));
			}

			e.CalculationOutput = sum.FormatCurrency(hideCurrencySymbol: false);
		}

		protected override void SetBaseReportFields()
		{
			if (DataViewModel != null)
			{
				var isReimbursable = DataViewModel.FilterPropertyProvider.ReimburseStatusFilter == global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs.ReimburseStatus.ToBeReimbursed;
				// Appends to whatever title text is already there. Any filter value other than
				// ToBeReimbursed gets the "Reimbursed/Removed" suffix.
				ReportTitleField.Text += isReimbursable ? " - To Be Reimbursed" : " - Reimbursed/Removed";
			}
		}

		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var businessEvent = dataModel as RFJobReimbursableExpensesDataModel;
			if (businessEvent == null)
			{
				return false;
			}

			// Only these four columns can drill down. Cost always qualifies once the row model
			// matches, and the other three need a non-empty value.
			if (columnName == "CardName" ||
				columnName == "Description" ||
				columnName == "DateInvoices" ||
				columnName == "Cost")
			{
				if (columnName == "CardName" && string.IsNullOrEmpty(businessEvent.CardName))
				{
					return false;
				}

				if (columnName == "Description" && string.IsNullOrEmpty(businessEvent.Description))
				{
					return false;
				}

				if (columnName == "DateInvoices" && !businessEvent.DateInvoices.HasValue)
				{
					return false;
				}

				return true;
			}

			return false;
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFJobReimbursableExpensesDataModel model;
				string columnName;

				if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out model))
				{
					return;
				}

				// The same rule that enables a cell is checked again here, so a click on an empty
				// or unlisted cell does nothing.
				if (IsCellDrilldownEnable(columnName, model))
				{
					App.RFDataViewModelFactory.ShowBusinessEventUIView(model.Id);
				}
			}
			else if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs && DataViewModel != null && !DataViewModel.IsConsolidated)
			{
				var args = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;

				var textBlock = args.Sender as RFTextBlock;

				if (textBlock == null || !textBlock.IsDrillDownEnabled)
				{
					return;
				}

				var groupHeader = args.GroupByItem as RFJobReimbursableExpensesJobGroupingDataModel;

				// Headers whose Id is below 1 are skipped. The window itself is opened with JobId,
				// not Id.
				if (groupHeader == null || groupHeader.Id < 1)
				{
					return;
				}

				DataModelsService.RFDataViewModelFactory.ShowUIWindow(global::VALNEVIK.Huxley.UI.API.Base.UIViewType.Job, groupHeader.GetType(), groupHeader.JobId, global::VALNEVIK.Huxley.UI.API.Base.EditMode.Default, null);
			}
		}

		public override void OnExportTextRow(TextExportEventArgs args)
		{
			if (args.Type == ContentTypes.ColumnHeader)
			{
				// Collapses a double line break in column headers to a single one in the exported
				// text.
				args.TextBuilder.Replace("\r\n\r\n", "\r\n");
			}
			else if (args.Type == ContentTypes.GroupHeader)
			{
				if (DataViewModel != null && DataViewModel.IsConsolidated)
				{
					// In consolidated mode the group header text is replaced by just an empty
					// line.
					args.TextBuilder.Clear();
					args.TextBuilder.AppendLine();
				}
			}
			else if (args.Type == ContentTypes.GroupFooter)
			{
				// Pads each group footer with a line at the start and a line break at the end.
				args.TextBuilder.InsertLine(0);
				args.TextBuilder.AppendLine();
			}
		}
	}
}
