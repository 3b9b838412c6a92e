/*
 * Fills the header date range of a payroll-amount-by-category report and supplies currency totals
 * for its group footers. The constructor wires the footer calculation, and SetBaseReportFields
 * sets the range only when the data view model is the by-category type and its filter has both
 * ends.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Views.Base;
	using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

	/// <summary>
	/// Interaction logic for PayrollAmountByCategoryView.xaml
	/// </summary>
	public partial class PayrollAmountByCategoryView : ReportView
	{
		private static string CurrentLabelText;
		
		public PayrollAmountByCategoryView()
		{
			this.InitializeComponent();

			CurrentLabelText = this.colSumLabel.Text;

			// Each time the colAmountSum footer is computed, FooterAmountTotal writes the group's
			// summed Amount as currency text in the current culture.
			this.colAmountSum.Calc += FooterAmountTotal;
		}

		protected PayrollAmountByCategoryDataViewModel DataViewModel
		{
			get
			{
				return base.DataViewModel as PayrollAmountByCategoryDataViewModel;
			}
		}
		/// <summary>
		/// Sets the base report fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			base.SetBaseReportFields();

			if (this.DataViewModel != null)
			{
				this.ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
				ReportPayrollPeriodRangeFilter dateRange = this.DataViewModel.DateRangeFilter;

				if (dateRange != null)
				{
					// With only one end of the range set, the date field is made visible but its
					// range is not set here.
					if (dateRange.From.HasValue && dateRange.To.HasValue)
					{
						SetReportDateRangeField(dateRange.From.Value, dateRange.To.Value);
					}
				}
			}
		}

		/// <summary>
		/// Shows the group's total of Amount in currency format.
		/// </summary>
		private static void FooterAmountTotal(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Without a group there is nothing to sum, so the footer output is left as it was.
			if (e.Group == null)
			{
				return;
			}

			e.CalculationOutput = Helper.CalcSum(e.Group, "Amount").ToString("c");
		}
	}
}
