/*
 * Lays out a payroll category summary report whose period columns and header range text follow the
 * chosen payroll period, and totals each period column in the group footers. UpdateReportView
 * renames the four period columns and shows or hides them and the YTD column. It runs both when
 * report data finishes loading and when the PayrollPeriod property changes. The five footer
 * handlers wired in the constructor each sum one period's values across the subgroups of a
 * category group, as hours or as money depending on the category type.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Views.Base;
	using VALNEVIK.Huxley.UI.API.Enums;

	/// <summary>
	/// Interaction logic for PayrollCategorySummaryView.xaml
	/// </summary>
	public partial class PayrollCategorySummaryView : ReportView
	{
		/// <summary>
		/// Maps a month number to its display name for the YTD range text; it is read with
		/// DateTime.Month, so lookups use keys 1 to 12.
		/// </summary>
		static readonly Dictionary<int, string> _monthTextMap = new Dictionary<int, string>()
			{
				{ 1, "January" },
				{ 2, "February" },
				{ 3, "March" },
				{ 4, "April" },
				{ 5, "May" },
				{ 6, "June" },
				{ 7, "July" },
				{ 8, "August" },
				{ 9, "September" },
				{ 10, "October" },
				{ 11, "November" },
				{ 12, "December" },
				{ 13, "13th Period" },
			};

		#region PayrollCategorySummaryView

		public PayrollCategorySummaryView()
		{
			this.InitializeComponent();

			// Each footer field gets its own handler: fiSumP1 to fiSumP5 read the Period1 to
			// Period5 values of each row.
			this.fiSumP1.Calc += this.fiSumP1_Calc;
			this.fiSumP2.Calc += this.fiSumP2_Calc;
			this.fiSumP3.Calc += this.fiSumP3_Calc;
			this.fiSumP4.Calc += this.fiSumP4_Calc;
			this.fiSumP5.Calc += this.fiSumP5_Calc;
		}

		#endregion

		#region OnReportDataLoadCompleted

		/// <summary>
		/// The on report data load completed.
		/// </summary>
		protected override void OnReportDataLoadCompleted()
		{
			base.OnReportDataLoadCompleted();

			var categorySummaryReport = this.DataViewModel as PayrollCategorySummaryDataViewModel;

			// Only a PayrollCategorySummaryDataViewModel carries a PayrollPeriod; with any other
			// data view model the columns keep their current headers and visibility.
			if (categorySummaryReport != null)
			{
				this.UpdateReportView(categorySummaryReport.DataViewProperties.PayrollPeriod);
			}
		}
		#endregion

		#region OnReportDataViewPropertyChanged

		/// <summary>
		/// The on report data view property changed.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		protected override void OnReportDataViewPropertyChanged(object sender, ReportDataViewPropertyChangedEventArgs e)
		{
			base.OnReportDataViewPropertyChanged(sender, e);

			// Only a non-null PayrollPeriod change rebuilds the columns; a new value that is not a
			// PayrollPeriodRange casts to null, and UpdateReportView then returns without changes.
			if (!string.IsNullOrEmpty(e.PropertyTag) && e.PropertyTag == "PayrollPeriod" && e.NewValue != null)
			{
				var payrollPeriodRange = e.NewValue as PayrollPeriodRange;

				this.UpdateReportView(payrollPeriodRange);
			}
		}
		#endregion

		#region SetBaseReportFields

		protected override void SetBaseReportFields()
		{
			if (this.DataViewModel != null)
			{
				// The field is made visible whenever a data view model exists, even when FromDate
				// or ToDate is missing and no range is set here.
				this.ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
				var cdv = (PayrollCategorySummaryDataViewModel)this.DataViewModel;

				if (cdv != null)
				{
					if (cdv.FromDate.HasValue && cdv.ToDate.HasValue)
					{
						// UpdateReportView also writes ReportDateRangeField.Text, so whichever of
						// the two runs last decides the shown range.
						this.SetReportDateRangeField(cdv.FromDate.Value, cdv.ToDate.Value);
					}
				}
			}
		}
		#endregion

		#region UpdateReportView
		/// <summary>
		/// The update report view.
		/// </summary>
		/// <param name="periodRange">
		/// The period Range.
		/// </param>
		private void UpdateReportView(PayrollPeriodRange periodRange)
		{
			// A null range leaves headers, column visibility and range text as they were.
			if (periodRange == null)
			{
				return;
			}

			this.ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
			// from and to are set and read only in the four quarter branches.
			string from, to;
			switch (periodRange.Period)
			{
				// A custom date range uses a single column headed by the range text, which is also
				// shown as the report range; a missing end formats as empty, giving "<from> - "
				// when only FromDate is set.
				case PayrollReportPeriod.DateRange:

					var dateRange = string.Format("{0} - {1}", periodRange.FromDate.HasValue ? periodRange.FromDate.Value.ToShortDateString() : null, periodRange.ToDate.HasValue ? periodRange.ToDate.Value.ToShortDateString() : null);

					this.col1stPeriod.Header = dateRange;
                    this.ReportDateRangeField.Text = dateRange;
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;

				// Quarters follow a July-to-June year: Quarter1 is July to September, Quarter2
				// October to December, Quarter3 January to March, Quarter4 April to June. Each
				// quarter shows three month columns plus a quarter-total column, and the range
				// text takes its year from ToDate only, so a Quarter2 range prints "October to
				// December" followed by the ToDate year.
				case PayrollReportPeriod.Quarter1:
					this.col1stPeriod.Header = "July";
					this.col2ndPeriod.Header = "August";
					this.col3rdPeriod.Header = "September";
					this.col4thPeriod.Header = "1st Quarter";
					from = "July";
					to = "September";
                    // The year is formatted with the invariant culture, so it has no group
                    // separator; with no ToDate the text ends in a trailing space.
                    this.ReportDateRangeField.Text = string.Format("{0} to {1} {2}", from, to, periodRange.ToDate.HasValue ? periodRange.ToDate.Value.Year.ToString(CultureInfo.InvariantCulture) : string.Empty);
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.Quarter2:
					this.col1stPeriod.Header = "October";
					this.col2ndPeriod.Header = "November";
					this.col3rdPeriod.Header = "December";
					this.col4thPeriod.Header = "2nd Quarter";
					from = "October";
					to = "December";
					this.ReportDateRangeField.Text = string.Format("{0} to {1} {2}", from, to, periodRange.ToDate.HasValue ? periodRange.ToDate.Value.Year.ToString(CultureInfo.InvariantCulture) : string.Empty);
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.Quarter3:
					this.col1stPeriod.Header = "January";
					this.col2ndPeriod.Header = "February";
					this.col3rdPeriod.Header = "March";
					this.col4thPeriod.Header = "3rd Quarter";
					from = "January";
					to = "March";
					this.ReportDateRangeField.Text = string.Format("{0} to {1} {2}", from, to, periodRange.ToDate.HasValue ? periodRange.ToDate.Value.Year.ToString(CultureInfo.InvariantCulture) : string.Empty);
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PayrollReportPeriod.Quarter4:
					this.col1stPeriod.Header = "April";
					this.col2ndPeriod.Header = "May";
					this.col3rdPeriod.Header = "June";
					this.col4thPeriod.Header = "4th Quarter";
					from = "April";
					to = "June";
					this.ReportDateRangeField.Text = string.Format("{0} to {1} {2}", from, to, periodRange.ToDate.HasValue ? periodRange.ToDate.Value.Year.ToString(CultureInfo.InvariantCulture) : string.Empty);
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
				// YTD shows all four quarter columns plus the YTD column; the range text names the
				// month and year of each end, so FromDate in month 7 and ToDate in month 3 give
				// "July <year> To March <year>".
				case PayrollReportPeriod.YTD:
					this.col1stPeriod.Header = "1st Quarter";
					this.col2ndPeriod.Header = "2nd Quarter";
					this.col3rdPeriod.Header = "3rd Quarter";
					this.col4thPeriod.Header = "4th Quarter";
					this.ReportDateRangeField.Text = string.Format("{0} {1} To {2} {3}", periodRange.FromDate.HasValue ? _monthTextMap[periodRange.FromDate.Value.Month] : string.Empty, periodRange.FromDate.HasValue ? periodRange.FromDate.Value.Year.ToString() : string.Empty, periodRange.ToDate.HasValue ? _monthTextMap[periodRange.ToDate.Value.Month] : string.Empty, periodRange.ToDate.HasValue ? periodRange.ToDate.Value.Year.ToString(CultureInfo.InvariantCulture) : string.Empty);
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Visible;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Visible;
					break;

				// Any other period value uses one column headed by the enum name, and the range
				// text appends the ToDate year to that name.
				default:
					this.col1stPeriod.Header = periodRange.Period.ToString();
					this.ReportDateRangeField.Text = string.Format("{0} {1}", periodRange.Period.ToString(), periodRange.ToDate.HasValue ? periodRange.ToDate.Value.Year.ToString(CultureInfo.InvariantCulture) : string.Empty);
					this.col1stPeriod.Visibility = System.Windows.Visibility.Visible;
					this.col2ndPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col3rdPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.col4thPeriod.Visibility = System.Windows.Visibility.Collapsed;
					this.colYTDPeriod.Visibility = System.Windows.Visibility.Collapsed;
					break;
			}
		}
		#endregion

		/// <summary>
		/// The fi sum 5_ calc.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void fiSumP5_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal b = 0M;
			// The footer group's Name holds the category group summary, whose CategoryTypeId
			// decides whether this column totals hours or money.
			var summaryGroup = e.Group.Name as RFPayrollCategoryGroupSummary;

			bool isHoursTotal = summaryGroup.CategoryTypeId == (int)PayrollCategoryType.HoursOnly;

			// Rows sit one level down: the top group's items are subgroups, and only
			// RFPayrollCategorySummaryDataModel items inside them are counted; anything else at
			// either level is skipped.
			foreach (var o in e.Group.Items)
			{
				var grp = o as CollectionViewGroup;
				if (grp != null)
				{
					foreach (var o2 in grp.Items)
					{
						var rd = o2 as RFPayrollCategorySummaryDataModel;
						if (rd != null)
						{
							if (!isHoursTotal)
							{
								// A missing value adds 0, so a group with no values shows a zero
								// total.
								b += rd.Period5Amount.HasValue ? rd.Period5Amount.Value : 0;
							}
							else
							{
								b += rd.Period5Hours.HasValue ? rd.Period5Hours.Value : 0;
							}
						}
					}
				}
			}
			// Money prints as current-culture currency with two decimals; hours print with up to
			// three decimals and no trailing zeros, e.g. 7.5 + 0.25 gives "7.75" and 8 gives "8".
			if (!isHoursTotal)
			{
				e.CalculationOutput = b.ToString("C2");
			}
			else
			{
				e.CalculationOutput = b.ToString("0.###");
			}
		}

		/// <summary>
		/// The fi sum 4_ calc.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void fiSumP4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Same two-level sum and formatting as fiSumP5, over Period4Amount or Period4Hours.
			decimal b = 0M;
			var summaryGroup = e.Group.Name as RFPayrollCategoryGroupSummary;

			bool isHoursTotal = summaryGroup.CategoryTypeId == (int)PayrollCategoryType.HoursOnly;

			foreach (var o in e.Group.Items)
			{
				var grp = o as CollectionViewGroup;
				if (grp != null)
				{
					foreach (var o2 in grp.Items)
					{
						var rd = o2 as RFPayrollCategorySummaryDataModel;
						if (rd != null)
						{
							// HoursOnly categories add Period4Hours; all other category types add
							// Period4Amount.
							if (!isHoursTotal)
							{
								b += rd.Period4Amount.HasValue ? rd.Period4Amount.Value : 0;
							}
							else
							{
								b += rd.Period4Hours.HasValue ? rd.Period4Hours.Value : 0;
							}
						}
					}
				}
			}
			if (!isHoursTotal)
			{
				e.CalculationOutput = b.ToString("C2");
			}
			else
			{
				e.CalculationOutput = b.ToString("0.###");
			}
		}

		/// <summary>
		/// The fi sum 3_ calc.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void fiSumP3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Same two-level sum and formatting as fiSumP5, over Period3Amount or Period3Hours.
			decimal b = 0M;
			var summaryGroup = e.Group.Name as RFPayrollCategoryGroupSummary;

			bool isHoursTotal = summaryGroup.CategoryTypeId == (int)PayrollCategoryType.HoursOnly;
			
			foreach (var o in e.Group.Items)
			{
				var grp = o as CollectionViewGroup;
				if (grp != null)
				{
					foreach (var o2 in grp.Items)
					{
						var rd = o2 as RFPayrollCategorySummaryDataModel;
						if (rd != null)
						{
							// HoursOnly categories add Period3Hours; all other category types add
							// Period3Amount.
							if (!isHoursTotal)
							{
								b += rd.Period3Amount.HasValue ? rd.Period3Amount.Value : 0;
							}
							else
							{
								b += rd.Period3Hours.HasValue ? rd.Period3Hours.Value : 0;
							}
						}
					}
				}
			}
			if (!isHoursTotal)
			{
				e.CalculationOutput = b.ToString("C2");
			}
			else
			{
				e.CalculationOutput = b.ToString("0.###");
			}
		}

		/// <summary>
		/// The fi sum 2_ calc.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void fiSumP2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Same two-level sum and formatting as fiSumP5, over Period2Amount or Period2Hours.
			decimal b = 0M;
			var summaryGroup = e.Group.Name as RFPayrollCategoryGroupSummary;

			bool isHoursTotal = summaryGroup.CategoryTypeId == (int)PayrollCategoryType.HoursOnly;

			foreach (var o in e.Group.Items)
			{
				var grp = o as CollectionViewGroup;
				if (grp != null)
				{
					foreach (var o2 in grp.Items)
					{
						var rd = o2 as RFPayrollCategorySummaryDataModel;
						if (rd != null)
						{
							// HoursOnly categories add Period2Hours; all other category types add
							// Period2Amount.
							if (!isHoursTotal)
							{
								b += rd.Period2Amount.HasValue ? rd.Period2Amount.Value : 0;
							}
							else
							{
								b += rd.Period2Hours.HasValue ? rd.Period2Hours.Value : 0;
							}
						}
					}
				}
			}
			if (!isHoursTotal)
			{
				e.CalculationOutput = b.ToString("C2");
			}
			else
			{
				e.CalculationOutput = b.ToString("0.###");
			}
		}

		/// <summary>
		/// The fi sum p 1_ calc.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void fiSumP1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Same two-level sum and formatting as fiSumP5, over Period1Amount or Period1Hours.
			decimal b = 0M;
			var summaryGroup = e.Group.Name as RFPayrollCategoryGroupSummary;

			bool isHoursTotal = summaryGroup.CategoryTypeId == (int)PayrollCategoryType.HoursOnly;

			foreach (var o in e.Group.Items)
			{
				var grp = o as CollectionViewGroup;
				if (grp != null)
				{
					foreach (var o2 in grp.Items)
					{
						var rd = o2 as RFPayrollCategorySummaryDataModel;
						if (rd != null)
						{
							// The hours test comes first here, the reverse order of the other
							// handlers, with the same choice of value.
							if (isHoursTotal)
							{
								b += rd.Period1Hours.HasValue ? rd.Period1Hours.Value : 0;
							}
							else
							{
								b += rd.Period1Amount.HasValue ? rd.Period1Amount.Value : 0;
							}
						}
					}
				}
			}
			if (!isHoursTotal)
			{
				e.CalculationOutput = b.ToString("C2");
			}
			else
			{
				e.CalculationOutput = b.ToString("0.###");
			}
		}
	}
}
