/*
 * Drives a payroll employee register report that shows up to four period columns plus a
 * year-to-date column. Once the data has loaded, the selected payroll period sets which columns
 * are visible and what their headers say, from a custom date range, a quarter split into months,
 * or a BAS layout of four quarters and a total. Five footer handlers, one per period column, each
 * add that period's values over the category group being footed. Timesheet categories add hours
 * and show a plain number, and other categories add amounts and show currency. The date range
 * field is filled from the data view model's From and To dates.
 */
using System;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	/// <summary>
	/// Interaction logic for EmployeesRegisterDetailView.xaml.
	/// </summary>
	public partial class EmployeesRegisterDetailView : ReportView
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public EmployeesRegisterDetailView()
		{
			InitializeComponent();

			// Each footer field is bound to the handler for its own period, so fiSumP3 adds
			// Period3 values and so on.
			this.fiSumP1.Calc += fiSumP1_Calc;
			this.fiSumP2.Calc += fiSumP2_Calc;
			this.fiSumP3.Calc += fiSumP3_Calc;
			this.fiSumP4.Calc += fiSumP4_Calc;
			this.fiSumP5.Calc += fiSumP5_Calc;
		}

		protected override void SetBaseReportFields()
		{
			// set it only if we have dataviewmodel
			if (DataViewModel != null)
			{
				#region Report Date Range

				this.ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;

				// This is a direct cast and not an "as" test, so a data view model of another type
				// throws here rather than being skipped.
				EmployeeRegisterDetailDataViewModel dvm = (EmployeeRegisterDetailDataViewModel)this.DataViewModel;

				if (dvm != null)
				{
					// The date range is written only when both dates are present.
					if (dvm.FromDate.HasValue && dvm.ToDate.HasValue)
						this.SetReportDateRangeField(dvm.FromDate.Value, dvm.ToDate.Value);
				}
				#endregion
			}
		}

		#region Event Handler

		/// <summary>
		/// Adds Period5 values for the category group that this footer belongs to; the other four
		/// handlers repeat the same steps for their own period.
		/// </summary>
		private void fiSumP5_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal totalCalc = 0;

			// The group's Name must be an RFPayrollCategoryGroupSummary, because its category type
			// decides whether hours or amounts are added.
			var isTimesheetCategory = (e.Group.Name as RFPayrollCategoryGroupSummary).CategoryTypeId == (int)PayrollCategoryType.Timesheet;

			// Only two levels are walked: the group's subgroups and then their rows, so rows
			// placed straight under the group are not counted.
			foreach (object cat in e.Group.Items)
			{
				var catGroup = cat as CollectionViewGroup;
				if (catGroup == null)
					continue;

				foreach (object item in catGroup.Items)
				{
					var s = item as RFEmployeeRegisterDetailDataModel;
					if (s == null)
						continue;

					if (!isTimesheetCategory)
					{
						// A missing value counts as zero, so rows without a value for this period
						// leave the total unchanged.
						totalCalc += s.Period5Amount.HasValue ? s.Period5Amount.Value : decimal.Zero;
					}
					else
					{
						totalCalc += s.Period5Hours.HasValue ? s.Period5Hours.Value : decimal.Zero;
					}
				}
			}

			if (!isTimesheetCategory)
			{
				// Amounts use the current culture's currency format with two decimals, for example
				// 1234.5 as "$1,234.50" under an en-AU culture.
				e.CalculationOutput = totalCalc.ToString("C2");
			}
			else
			{
				// Hours are shown with up to three decimals and no trailing zeros. Example: 7.5 +
				// 8.25 shows "15.75", and 12.0 shows "12".
				e.CalculationOutput = totalCalc.ToString("0.###");
			}
		}

		private void fiSumP4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal totalCalc = 0;

			var isTimesheetCategory = (e.Group.Name as RFPayrollCategoryGroupSummary).CategoryTypeId == (int)PayrollCategoryType.Timesheet;

			foreach (object cat in e.Group.Items)
			{
				var catGroup = cat as CollectionViewGroup;
				if (catGroup == null)
					continue;

				foreach (object item in catGroup.Items)
				{
					var s = item as RFEmployeeRegisterDetailDataModel;
					if (s == null)
						continue;

					if (!isTimesheetCategory)
					{
						totalCalc += s.Period4Amount.HasValue ? s.Period4Amount.Value : decimal.Zero;
					}
					else
					{
						totalCalc += s.Period4Hours.HasValue ? s.Period4Hours.Value : decimal.Zero;
					}
				}
			}

			if (!isTimesheetCategory)
			{
				e.CalculationOutput = totalCalc.ToString("C2");
			}
			else
			{
				e.CalculationOutput = totalCalc.ToString("0.###");
			}
		}

		private void fiSumP3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal totalCalc = 0;

			var isTimesheetCategory = (e.Group.Name as RFPayrollCategoryGroupSummary).CategoryTypeId == (int)PayrollCategoryType.Timesheet;

			foreach (object cat in e.Group.Items)
			{
				var catGroup = cat as CollectionViewGroup;
				if (catGroup == null)
					continue;

				foreach (object item in catGroup.Items)
				{
					var s = item as RFEmployeeRegisterDetailDataModel;
					if (s == null)
						continue;

					if (!isTimesheetCategory)
					{
						totalCalc += s.Period3Amount.HasValue ? s.Period3Amount.Value : decimal.Zero;
					}
					else
					{
						totalCalc += s.Period3Hours.HasValue ? s.Period3Hours.Value : decimal.Zero;
					}
				}
			}

			if (!isTimesheetCategory)
			{
				e.CalculationOutput = totalCalc.ToString("C2");
			}
			else
			{
				e.CalculationOutput = totalCalc.ToString("0.###");
			}
		}

		private void fiSumP2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal totalCalc = 0;

			var isTimesheetCategory = (e.Group.Name as RFPayrollCategoryGroupSummary).CategoryTypeId == (int)PayrollCategoryType.Timesheet;

			foreach (object cat in e.Group.Items)
			{
				var catGroup = cat as CollectionViewGroup;
				if (catGroup == null)
					continue;

				foreach (object item in catGroup.Items)
				{
					var s = item as RFEmployeeRegisterDetailDataModel;
					if (s == null)
						continue;

					if (!isTimesheetCategory)
					{
						totalCalc += s.Period2Amount.HasValue ? s.Period2Amount.Value : decimal.Zero;
					}
					else
					{
						totalCalc += s.Period2Hours.HasValue ? s.Period2Hours.Value : decimal.Zero;
					}
				}
			}

			if (!isTimesheetCategory)
			{
				e.CalculationOutput = totalCalc.ToString("C2");
			}
			else
			{
				e.CalculationOutput = totalCalc.ToString("0.###");
			}
		}

		private void fiSumP1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal totalCalc = 0;

			var isTimesheetCategory = (e.Group.Name as RFPayrollCategoryGroupSummary).CategoryTypeId == (int)PayrollCategoryType.Timesheet;

			foreach (object cat in e.Group.Items)
			{
				var catGroup = cat as CollectionViewGroup;
				if (catGroup == null)
					continue;

				foreach (object item in catGroup.Items)
				{
					var s = item as RFEmployeeRegisterDetailDataModel;
					if (s == null)
						continue;

					// The test is written the other way round from the other handlers, but the
					// outcome is the same: hours for timesheet categories, amounts otherwise.
					if (isTimesheetCategory)
					{
						totalCalc += (s.Period1Hours.HasValue) ? s.Period1Hours.Value : 0;
					}
					else
					{
						totalCalc += (s.Period1Amount.HasValue) ? s.Period1Amount.Value : 0;
					}
				}
			}

			if (!isTimesheetCategory)
			{
				e.CalculationOutput = totalCalc.ToString("C2");
			}
			else
			{
				e.CalculationOutput = totalCalc.ToString("0.###");
			}
		}
		#endregion

		protected override void OnReportDataLoadCompleted()
		{
			// The base load handling runs first, and then the columns are arranged for the period
			// that was loaded.
			base.OnReportDataLoadCompleted();

			var empRegDetailViewModel = this.DataViewModel as EmployeeRegisterDetailDataViewModel;
			if (empRegDetailViewModel != null)
				this.UpdateReportView(empRegDetailViewModel.DataViewProperties.PayrollPeriod);
		}

		/// <summary>
		/// Updates the period column headers and visibility for the selected payroll period.
		/// </summary>
		/// <param name="periodRange"></param>
		private void UpdateReportView(PayrollPeriodRange periodRange)
		{
			// With no period range the columns keep whatever headers and visibility they already
			// have.
			if (periodRange == null)
			{
				return;
			}

			// Headers of columns that a case hides are not reset, and colYTDPeriod gets a header
			// only in the BASReport case, so a later BAS load shows its own "YTD Total".
			switch (periodRange.Period)
			{
				case PayrollReportPeriod.Custom:
					// string.Format writes a null argument as empty text, so a missing end date
					// gives a header such as "01/07/2023 - ".
					this.col1stPeriod.Header = string.Format("{0} - {1}", periodRange.FromDate.HasValue ? periodRange.FromDate.Value.ToShortDateString() : null,
																 periodRange.ToDate.HasValue ? periodRange.ToDate.Value.ToShortDateString() : null);
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.FirstQuarter:
					// The quarters run July to September, October to December, January to March
					// and April to June, so the fourth column holds the quarter total next to its
					// three months.
					this.col1stPeriod.Header = "July";
					this.col2ndPeriod.Header = "August";
					this.col3rdPeriod.Header = "September";
					this.col4thPeriod.Header = "1st Quarter";
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.SecondQuarter:
					this.col1stPeriod.Header = "October";
					this.col2ndPeriod.Header = "November";
					this.col3rdPeriod.Header = "December";
					this.col4thPeriod.Header = "2nd Quarter";
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.ThirdQuarter:
					this.col1stPeriod.Header = "January";
					this.col2ndPeriod.Header = "February";
					this.col3rdPeriod.Header = "March";
					this.col4thPeriod.Header = "3rd Quarter";
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.FourthQuarter:
					this.col1stPeriod.Header = "April";
					this.col2ndPeriod.Header = "May";
					this.col3rdPeriod.Header = "June";
					this.col4thPeriod.Header = "4th Quarter";
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.BASReport:
					// The BAS layout is the only one with all five columns shown: one per quarter
					// plus the year-to-date total.
					this.col1stPeriod.Header = "1st Quarter";
					this.col2ndPeriod.Header = "2nd Quarter";
					this.col3rdPeriod.Header = "3rd Quarter";
					this.col4thPeriod.Header = "4th Quarter";
					this.colYTDPeriod.Header = "YTD Total";
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Visible;
					break;
				default:
					// Any other period shows a single column whose header is the enum member's
					// name.
					this.col1stPeriod.Header = periodRange.Period.ToString();
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
			}
		}
	}
}
