/*
 * Code-behind for a profit and loss year-to-date report view. It styles grid rows and printed
 * items, fills the text of the group footers, and opens an account or transaction window when a
 * cell is drilled into. Row loading and printing share one rule: items that
 * ProfitAndLossHelper.AutoHandleHideHeaderOrFooter flags are collapsed, and subtotal items get a
 * drawn line. Only on screen do level-1 rows also get a group gap. The five footer Calc handlers
 * switch on the group name cast to ProfitAndLossType and read totals from the data view model, and
 * the currency footers depend on roundToWholeDollar being refreshed by DataFiltersChanged.
 * Drilldown is first gated by IsCellDrilldownEnable, then resolved in OnReportDrilldown by column
 * name and financial year type.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	/// <summary>
	/// Interaction logic for ProfitAndLossYearToDateView.xaml
	/// </summary>
	public partial class ProfitAndLossYearToDateView
	{
		/// <summary>
		/// Copied from DataViewProperties.RoundToWholeDollar each time the view model raises
		/// DataFiltersChanged; it stays false until the first such event, so currency footers
		/// computed before then are not rounded.
		/// </summary>
		private bool roundToWholeDollar;
		/// <summary>
		/// Null when DataViewModel is of another type; the footer handlers dereference it without a
		/// check, so they rely on this view model being set.
		/// </summary>
		private ProfitAndLossYearToDateDataViewModel PNLDataViewModel
		{
			get { return DataViewModel as ProfitAndLossYearToDateDataViewModel; }
		}

		public ProfitAndLossYearToDateView()
		{
			InitializeComponent();
			// Handlers are attached once, here; the footer controls they hang on are declared in
			// the XAML.
			ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(ReportDataListView_LoadingRow);

			ProfitTextFooter.Calc += new GroupFooterTextCalcEventHandler(ProfitTextFooter_Calc);
			ProfiAndLostFooter_SelectedPeriod.Calc += new GroupFooterTextCalcEventHandler(ProfiAndLostFooter_SelectedPeriod_Calc);
			ProfiAndLostFooter_SelectedPeriodPercentOfSales.Calc += new GroupFooterTextCalcEventHandler(ProfiAndLostFooter_SelectedPeriodPercentOfSales_Calc);
			ProfiAndLostFooter_YearToDate.Calc += new GroupFooterTextCalcEventHandler(ProfiAndLostFooter_YearToDate_Calc);
			ProfiAndLostFooter_YearToDatePercentOfSales.Calc += new GroupFooterTextCalcEventHandler(ProfiAndLostFooter_YearToDatePercentOfSales_Calc);
		}

		private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			// Rows whose item is of any other type keep their default look.
			RFProfitAndLossYearToDateDataModel item = e.Row.Item as RFProfitAndLossYearToDateDataModel;
			if (null == item) { return; }

			// Hide header/footer when related detail is hidden
			if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(PNLDataViewModel, item))
			{
				// The hide check runs first, so a hidden header or footer is collapsed even when
				// it is also a subtotal, and the return skips all further styling.
				e.Row.Visibility = System.Windows.Visibility.Collapsed;
				return;
			}

			// Tested before the level check, so a subtotal row never also gets the top-level group
			// gap.
			if (item is RFProfitAndLossYearToDateSubTotalModel)
			{
				StyleHelper.Instance.DrawSubTotalLine(e.Row, item.Level);
				return;
			}

			// the level should only be 1 for top level header
			if (item.Level == 1)
			{
				StyleHelper.Instance.InsertGroupGap(e.Row);
			}
		}

		/// <summary>
		/// Handle printing PnL report
		/// </summary>
		public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
		{
			// Hide header or footer while printing
			if (pe.ReportDataItemType == ReportDataItemType.ReportDataListView)
			{
				// Mirrors ReportDataListView_LoadingRow for printing, but acts on pe.Container;
				// items of other ReportDataItemType values are left untouched.
				RFProfitAndLossYearToDateDataModel tDataModel = pe.ReportDataItem as RFProfitAndLossYearToDateDataModel;

				// autohandle hide header or footer
				if (null != tDataModel && ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(PNLDataViewModel, tDataModel))
				{
					pe.Container.Visibility = System.Windows.Visibility.Collapsed;
					return;
				}

				if (pe.ReportDataItem is RFProfitAndLossYearToDateSubTotalModel)
				{
					RFProfitAndLossYearToDateSubTotalModel data = pe.ReportDataItem as RFProfitAndLossYearToDateSubTotalModel;

					// The subtotal line is only drawn when the print container is a Border; the
					// return still ends handling for other containers.
					Border contentBorder = pe.Container as Border;
					if (contentBorder != null)
					{
						StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(contentBorder, data.Level);
					}
					return;
				}
				
			}

		}

		#region Footers

		private void ProfitTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (null == e.Group) { return; }

			// Group names other than the three profit types leave CalculationOutput unchanged, so
			// that footer cell keeps whatever it held.
			switch ((ProfitAndLossType)(e.Group.Name))
			{
				case ProfitAndLossType.GrossProfit:
					e.CalculationOutput = RFStrings.GrossProfit;
					break;
				case ProfitAndLossType.OperatingProfit:
					e.CalculationOutput = RFStrings.OperatingProfit;
					break;
				case ProfitAndLossType.NetProfit:
					e.CalculationOutput = RFStrings.NetProfit_Loss;
					break;
			}
		}

		private void ProfiAndLostFooter_SelectedPeriod_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (null == e.Group) { return; }

			switch ((ProfitAndLossType)e.Group.Name)
			{
				case ProfitAndLossType.GrossProfit:
					// Selected-period amounts are formatted as currency, rounded to whole dollars
					// only when roundToWholeDollar is set.
					e.CalculationOutput = PNLDataViewModel.SelectedPeriodGrossProfit.FormatCurrency(roundToWholeDollar);
					break;
				case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = PNLDataViewModel.SelectedPeriodOperatingProfit.FormatCurrency(roundToWholeDollar);
					break;
				case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = PNLDataViewModel.SelectedPeriodNetProfit.FormatCurrency(roundToWholeDollar);
					break;
			}
		}

        	private void ProfiAndLostFooter_SelectedPeriodPercentOfSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (null == e.Group) { return; }

			switch ((ProfitAndLossType)e.Group.Name)
			{
				case ProfitAndLossType.GrossProfit:
					// Percent-of-sales divides each selected-period profit by
					// SelectedPeriodTotalSales through CalcPercentage, so how a zero sales total
					// is handled is up to that utility.
					e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.SelectedPeriodGrossProfit, PNLDataViewModel.SelectedPeriodTotalSales);
					break;
				case ProfitAndLossType.OperatingProfit:
					e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.SelectedPeriodOperatingProfit, PNLDataViewModel.SelectedPeriodTotalSales);
					break;
				case ProfitAndLossType.NetProfit:
					e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.SelectedPeriodNetProfit, PNLDataViewModel.SelectedPeriodTotalSales);
					break;
			}
		}

        private void ProfiAndLostFooter_YearToDate_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (null == e.Group) { return; }

			switch ((ProfitAndLossType)e.Group.Name)
			{
				case ProfitAndLossType.GrossProfit:
                    // Year-to-date amounts come from the unprefixed GrossProfit, OperatingProfit
                    // and NetProfit properties, unlike the SelectedPeriod ones above.
                    e.CalculationOutput = PNLDataViewModel.GrossProfit.FormatCurrency(roundToWholeDollar);
					break;
				case ProfitAndLossType.OperatingProfit:
					e.CalculationOutput = PNLDataViewModel.OperatingProfit.FormatCurrency(roundToWholeDollar);
					break;
				case ProfitAndLossType.NetProfit:
					e.CalculationOutput = PNLDataViewModel.NetProfit.FormatCurrency(roundToWholeDollar);
					break;
			}
		}

		private void ProfiAndLostFooter_YearToDatePercentOfSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (null == e.Group) { return; }

            // Only this year-to-date percent footer consults AutoHandleHideFooterGroup; when it
            // returns true, no percentage is computed here.
            if (ProfitAndLossHelper.AutoHandleHideFooterGroup(PNLDataViewModel, e))
            {
                return;
            }

			switch ((ProfitAndLossType)e.Group.Name)
			{
				case ProfitAndLossType.GrossProfit:
					e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.GrossProfit, PNLDataViewModel.YearToDateTotalSales);
					break;
				case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.OperatingProfit, PNLDataViewModel.YearToDateTotalSales);
					break;
				case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.NetProfit, PNLDataViewModel.YearToDateTotalSales);
					break;
			}
		}
		#endregion Footers

		#region Drilldown
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Shortcut to account card: Click the account name cell, description cell, or the balance cell
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFProfitAndLossYearToDateDataModel dataModel = null;
				// Get cell details (if cell is not header account or detail account remove it from the collection)
				AcceptableType acceptableTypes = AcceptableType.HeaderAccount | AcceptableType.DetailAccount;
				string sClmNm = string.Empty;
				// The helper supplies the clicked column name and row model, and fails for rows
				// that are neither header nor detail accounts; on failure nothing opens.
				if (!ProfitAndLossHelper.GetDrilldownCellDetails(this, drillDownArgs, acceptableTypes, out sClmNm, out dataModel))
				{
					return;
				}

				// The branches below fill viewTypeToOpen and viewLoadParams, which ShowUIWindow
				// then uses with the account Id in edit mode.
				UIViewType viewTypeToOpen = UIViewType.None;
				object[] viewLoadParams = null;

				// Build parameters to find transaction
				FindTransactionsSearchFilter findTransactionSearchParams = null;

				// The account name column opens the account card with no load parameters, for
				// header and detail rows alike.
				if ("PaddedAccountName" == sClmNm)
				{
					// set view type to open Account Card
					viewTypeToOpen = UIViewType.AccountFormView;
				}
				// Drilldown action applies for view balance (depending on the selected financial calendar type)
				else if ("ViewSelectedPeriodBalance" == sClmNm || "ViewYearToDateBalance" == sClmNm)
				{
					// cannot open Account Card if header
					if (dataModel.IsHeader)
					{
						// Header rows open nothing from balance cells, matching
						// IsCellDrilldownEnable.
						return;
					}

					// For ThisYear, Find Transactions opens filtered to this account and the
					// report's StartDate to EndDate range. For LastYear, the account card opens
					// with OtherScreen. Any other year type opens nothing.
					switch(PNLDataViewModel.FinancialYearType)
					{
						case FinancialYearTypes.ThisYear:

							// set view type to Find Transactions
							viewTypeToOpen = UIViewType.FindTransactionsView;

							// set search filters
							findTransactionSearchParams = new FindTransactionsSearchFilter();
							findTransactionSearchParams.AccountID = dataModel.Id;
							findTransactionSearchParams.FromDate = PNLDataViewModel.StartDate;
							findTransactionSearchParams.ToDate = PNLDataViewModel.EndDate;

							// set view params
							viewLoadParams = new object[] { findTransactionSearchParams, FindTransactionsType.ProfitAndLoss };
							break;
						case FinancialYearTypes.LastYear:

							// set view type to open Account Card
							viewTypeToOpen = UIViewType.AccountFormView;

							// set view params
							viewLoadParams = new object[] { AccountFormLoadType.OtherScreen };
							break;
						default:
							return;
					}
				}
				else
				{
					return;
				}

				// open view
				RFDataViewModelFactory.ShowUIWindow(viewTypeToOpen, typeof(IAccount), dataModel.Id, EditMode.Edit, viewLoadParams);
			}
		}

		/// <summary>
		/// Check column names to view for drilldown
		/// </summary>
		/// <param name="columnName">Column name to check (we need to read the column name from the grid explicitly because of autogeneration of columns may yield column names different from the ones defined in the databoundcolumns collection.</param>
		/// <param name="dataModel">RF data model</param>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			// Check ProfitLossViewer core behaviour
			if (!ProfitAndLossHelper.IsCellDrilldownEnable(columnName, dataModel))
			{
				// The shared helper can veto a cell before the column checks here run.
				return false;
			}

			// Validate column names and selected object values
			RFProfitAndLossBaseDataModel data = dataModel as RFProfitAndLossBaseDataModel;
			// Only the account name column and the two balance columns can enable drilldown, and
			// the balance columns only for non-header rows; every other column returns false.
			switch (columnName)
			{
				case "PaddedAccountName":

					return true;

				case "ViewSelectedPeriodBalance":
				case "ViewYearToDateBalance":

					// Drilldown must not work for headers
					if (!data.IsHeader)
					{
						// enable drilldown
						return true;
					}
					break;
			}

			// disable drilldown
			return false;
		}
		#endregion Drilldown

		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
            // The base handler runs first, so PNLDataViewModel already reflects the new context
            // when it is read below.
            base.OnViewDataContextChanged(e);
			ProfitAndLossYearToDateDataViewModel viewModel = PNLDataViewModel;
			if (null == viewModel) { return; }
			// A handler is added on each context change that yields this view model type; it
			// captures that view model and copies its rounding setting whenever its filters
			// change.
			viewModel.DataFiltersChanged += (sender, fe) =>
			{
				roundToWholeDollar = viewModel.DataViewProperties.RoundToWholeDollar;
			};
		}

		protected override void SetBaseReportFields()
		{
			if (DataViewModel != null)
			{
                // Places the report's StartDate to EndDate range in the report header fields.
                SetReportDateRangeField(PNLDataViewModel.StartDate, PNLDataViewModel.EndDate);
				// The Period 13 note flag is true for every Period13Options value except
				// PrintNextFinancialYear.
				SetPeriod13Note(PNLDataViewModel.SelectedPeriod13Option != Period13Options.PrintNextFinancialYear);
			}
		}

		private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
		{
			// Passes the page-separation event straight to ProfitAndLossHelper.
			ProfitAndLossHelper.OnPreSeparatePages(e);
		}

	}
}
