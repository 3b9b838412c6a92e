/*
 * Code-behind for a WPF report grid of receivables ageing summary rows, grouped into nested
 * collection-view groups with footer totals. As each row loads, it is stamped with the filter's
 * original-currency flag; the amount footers later read that flag from a group's first row to
 * choose how to format the sum. Footer values come from recursive sums over the group tree, and
 * each percent footer divides a period sum by the total-due sum. The report date, the column
 * headers and the footer visibility come from the view model once it is available, and cell
 * drilldowns are checked and then passed to SalesViewHelper.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	public partial class ReceivablesAgeingSummaryView : ReportView
	{
		/// <summary>
		/// Yields null when the current view model is some other type or unset, which is why
		/// SetBaseReportFields and OnViewDataContextChanged return early on null.
		/// </summary>
		private ReceivablesAgeingSummaryDataViewModel ReceivablesDataViewModel
		{
			get { return DataViewModel as ReceivablesAgeingSummaryDataViewModel; }
		}

		public ReceivablesAgeingSummaryView()
		{
			InitializeComponent();
			// Rows must carry the currency flag before the footer handlers read it from them.
			ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
			// With multi-currency on, the grand total and grand percent footers start collapsed;
			// OnViewDataContextChanged may later reset both from HideFooterTotal.
			groupGrandTotal.GroupFooterVisiblity = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Collapsed : Visibility.Visible;
			groupGrandPercent.GroupFooterVisiblity = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Collapsed : Visibility.Visible;

			// Each footer element has its own handler. The five totals format a summed amount, and
			// the four percents relate a period sum to the overall total.
			TotalAmount.Calc += TotalAmount_Calc;
			TotalPeriod1.Calc += TotalPeriod1_Calc;
			TotalPeriod2.Calc += TotalPeriod2_Calc;
			TotalPeriod3.Calc += TotalPeriod3_Calc;
			TotalPeriod4.Calc += TotalPeriod4_Calc;
			PercentPeriod1.Calc += PercentPeriod1_Calc;
			PercentPeriod2.Calc += PercentPeriod2_Calc;
			PercentPeriod3.Calc += PercentPeriod3_Calc;
			PercentPeriod4.Calc += PercentPeriod4_Calc;
		}

		private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			// Items that are not ageing rows are left untouched.
			var dataModel = e.Row.Item as RFReceivablesAgeingSummaryDataModel;
			if (dataModel == null) return;
			// The flag is copied onto the row so that the footer handlers can read it back from
			// the group's first row.
			dataModel.IsUsingOriginalCurrency = ReceivablesDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
		}

		protected override void SetBaseReportFields()
		{
			if (ReceivablesDataViewModel == null) return;
			SetReportDateField(ReceivablesDataViewModel.AsOf.Value);

			// Period indexes 0 to 3 feed columns 1 to 4; GetColumn(this) resolves the grid column
			// behind each column definition.
			colperiod1.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(0);
			colperiod2.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(1);
			colperiod3.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(2);
			colperiod4.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(3);

			// The custom list and custom field headers follow the same index scheme, with indexes
			// 0 to 2 for columns 1 to 3.
			colCustomList1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(0);
			colCustomList2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(1);
			colCustomList3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(2);

			colCustomField1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(0);
			colCustomField2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(1);
			colCustomField3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(2);
		}

		#region Total Calc

		/// <summary>
		/// The sum is first formatted with "c", the current culture's currency. With multi-currency
		/// on, that text is replaced whenever a representative row can be found.
		/// </summary>
		private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var value = TotalCalc(e.Group);
			e.CalculationOutput = value.ToString("c");
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				// Finds a representative row for the group. For an innermost group this is its
				// first item; for a group of subgroups it is the first row of the first subgroup.
				// If the first item is neither a row nor a group, the fallback looks at the same
				// first item again and gets null, so the "c" text stays, as it also does for
				// deeper nesting.
				var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel ??
				                ((e.Group.Items.FirstOrDefault() as CollectionViewGroup) ?? e.Group).Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel;
				// The first row's currency stands for the whole group; without original currency,
				// null is passed in place of a currency code.
				if (dataModel != null)
					e.CalculationOutput = dataModel.IsUsingOriginalCurrency
						? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, value)
						: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, value);
			}
		}

		/// <summary>
		/// Same pattern as TotalAmount_Calc, applied to the Period1 sum; the three handlers after
		/// it differ only in the period they sum.
		/// </summary>
		private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var value = TotalPeriod1Calc(e.Group);
			e.CalculationOutput = value.ToString("c");
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel ??
				                ((e.Group.Items.FirstOrDefault() as CollectionViewGroup) ?? e.Group).Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel;
				if (dataModel != null)
					e.CalculationOutput = dataModel.IsUsingOriginalCurrency
						? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, value)
						: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, value);
			}
		}

		private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var value = TotalPeriod2Calc(e.Group);
			e.CalculationOutput = value.ToString("c");
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel ??
				                ((e.Group.Items.FirstOrDefault() as CollectionViewGroup) ?? e.Group).Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel;
				if (dataModel != null)
					e.CalculationOutput = dataModel.IsUsingOriginalCurrency
						? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, value)
						: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, value);
			}
		}

		private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var value = TotalPeriod3Calc(e.Group);
			e.CalculationOutput = value.ToString("c");
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel ??
				                ((e.Group.Items.FirstOrDefault() as CollectionViewGroup) ?? e.Group).Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel;
				if (dataModel != null)
					e.CalculationOutput = dataModel.IsUsingOriginalCurrency
						? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, value)
						: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, value);
			}
		}

		private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var value = TotalPeriod4Calc(e.Group);
			e.CalculationOutput = value.ToString("c");
			if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel ??
				                ((e.Group.Items.FirstOrDefault() as CollectionViewGroup) ?? e.Group).Items.FirstOrDefault() as RFReceivablesAgeingSummaryDataModel;
				if (dataModel != null)
					e.CalculationOutput = dataModel.IsUsingOriginalCurrency
						? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, value)
						: DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, value);
			}
		}

		/// <summary>
		/// Both sums are recomputed on every call. The result is whatever
		/// CalculationUtility.CalcPercentage returns for the period sum over the total, e.g. 25 of
		/// 200 in the same group.
		/// </summary>
		private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var totalPeriod1 = TotalPeriod1Calc(e.Group);
			var totalAmount = TotalCalc(e.Group);
			e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod1, totalAmount);
		}

		private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var totalPeriod2 = TotalPeriod2Calc(e.Group);
			var totalAmount = TotalCalc(e.Group);
			e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod2, totalAmount);
		}

		private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var totalPeriod3 = TotalPeriod3Calc(e.Group);
			var totalAmount = TotalCalc(e.Group);
			e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod3, totalAmount);
		}

		private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			var totalPeriod4 = TotalPeriod4Calc(e.Group);
			var totalAmount = TotalCalc(e.Group);
			e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod4, totalAmount);
		}

		#endregion

		#region Calc Function

		/// <summary>
		/// Depth-first sum of Period1 over a group and all its subgroups. For example, a group
		/// holding subgroup A (rows 100 and 50) and a direct row of 25 returns 175.
		/// </summary>
		private decimal TotalPeriod1Calc(CollectionViewGroup group)
		{
			// A null or empty group contributes zero, which also ends the recursion.
			if (group == null || group.Items.Count == 0)
				return 0.0m;

			var total = 0.0m;
			foreach (var item in group.Items)
			{
				// Subgroups recurse, rows add their value, and items of any other type are
				// skipped.
				if (item is CollectionViewGroup)
					total += TotalPeriod1Calc(item as CollectionViewGroup);
				else if (item is RFReceivablesAgeingSummaryDataModel)
					total += (item as RFReceivablesAgeingSummaryDataModel).Period1;
			}
			return total;
		}

		/// <summary>
		/// Identical to TotalPeriod1Calc except that it sums Period2; the next two methods do the
		/// same for Period3 and Period4.
		/// </summary>
		private decimal TotalPeriod2Calc(CollectionViewGroup group)
		{
			if (group == null || group.Items.Count == 0)
				return 0.0m;

			var total = 0.0m;
			foreach (var item in group.Items)
			{
				if (item is CollectionViewGroup)
					total += TotalPeriod2Calc(item as CollectionViewGroup);
				else if (item is RFReceivablesAgeingSummaryDataModel)
					total += (item as RFReceivablesAgeingSummaryDataModel).Period2;
			}
			return total;
		}

		private decimal TotalPeriod3Calc(CollectionViewGroup group)
		{
			if (group == null || group.Items.Count == 0)
				return 0.0m;

			var total = 0.0m;
			foreach (var item in group.Items)
			{
				if (item is CollectionViewGroup)
					total += TotalPeriod3Calc(item as CollectionViewGroup);
				else if (item is RFReceivablesAgeingSummaryDataModel)
					total += (item as RFReceivablesAgeingSummaryDataModel).Period3;
			}
			return total;
		}

		private decimal TotalPeriod4Calc(CollectionViewGroup group)
		{
			if (group == null || group.Items.Count == 0)
				return 0.0m;

			var total = 0.0m;
			foreach (var item in group.Items)
			{
				if (item is CollectionViewGroup)
					total += TotalPeriod4Calc(item as CollectionViewGroup);
				else if (item is RFReceivablesAgeingSummaryDataModel)
					total += (item as RFReceivablesAgeingSummaryDataModel).Period4;
			}
			return total;
		}

		/// <summary>
		/// Sums TotalAmountDue the same way; this is both the amount footer's value and the
		/// denominator of every percent footer.
		/// </summary>
		private decimal TotalCalc(CollectionViewGroup group)
		{
			if (group == null || group.Items.Count == 0)
				return 0.0m;

			var total = 0.0m;
			foreach (var item in group.Items)
			{
				if (item is CollectionViewGroup)
					total += TotalCalc(item as CollectionViewGroup);
				else if (item is RFReceivablesAgeingSummaryDataModel)
					total += (item as RFReceivablesAgeingSummaryDataModel).TotalAmountDue;
			}
			return total;
		}

		#endregion

		/// <summary>
		/// Items that are not ageing rows never allow drilldown; for ageing rows the decision per
		/// column rests with SalesViewHelper.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var agingDataModel = dataModel as RFReceivablesAgeingSummaryDataModel;
			if (agingDataModel == null) return false;

			return SalesViewHelper.CheckReceivablesCellDrilldownEnable(columnName, agingDataModel);
		}

		/// <summary>
		/// Only record-level drilldowns carrying ReportDataRecordDrilldownEventArgs are handled;
		/// any other drilldown is ignored here.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
			    drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				string drilldownColumnName;
				RFReceivablesAgeingSummaryDataModel dataModel;
				// Stops if the clicked cell's column name and ageing row cannot be extracted from
				// the event.
				if (!GetDrilldownCellDetails<RFReceivablesAgeingSummaryDataModel>(drillDownArgs,
					out drilldownColumnName, out dataModel))
					return;

				// The enable check is repeated here, so a cell that is not drillable does nothing
				// even if the event reaches this point.
				if (!IsCellDrilldownEnable(drilldownColumnName, dataModel))
					return;

				// The as-of date is passed along with the column and row, so the drilldown uses
				// the same cut-off as this report.
				SalesViewHelper.OnReceivablesReportDrilldown(drilldownColumnName, dataModel,
					ReceivablesDataViewModel.AsOf);
			}
		}

		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			// The base handler runs first; everything after it depends on the ageing view model
			// being present.
			base.OnViewDataContextChanged(e);
			if (ReceivablesDataViewModel == null) return;
			var viewProperties = ReceivablesDataViewModel.ReportDataViewProperties as
				ReceivablesAgeingSummaryDataViewProperties;
			if (viewProperties != null)
			{
				// HideFooterTotal drives both grand footers together and replaces the visibility
				// chosen in the constructor, but only when these view properties exist.
				groupGrandTotal.GroupFooterVisiblity = viewProperties.HideFooterTotal
					? Visibility.Collapsed : Visibility.Visible;
				groupGrandPercent.GroupFooterVisiblity = viewProperties.HideFooterTotal
					? Visibility.Collapsed : Visibility.Visible;
				// Group styles are refreshed after both footer visibilities are set.
				UpdateGroupStyles(false);
			}
		}
	}
}
