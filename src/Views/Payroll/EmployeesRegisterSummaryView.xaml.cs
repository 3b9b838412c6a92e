/*
 * Sets up an employee register summary report. The constructor hooks the entitlement footer's Calc
 * event to a handler that totals each group. SetBaseReportFields, an override of ReportView, fills
 * the date range field when the view model has both dates and relabels six custom columns from
 * RFDataViewModelFactory.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	using System.Linq;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Views.Base;
	using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

	/// <summary>
	///     Interaction logic for EmployeesRegisterSummaryView.xaml
	/// </summary>
	public partial class EmployeesRegisterSummaryView : ReportView
	{
		/// <summary>
		/// The EmployeeRegisterSummaryDataViewModel view model.
		/// </summary>
		private EmployeeRegisterSummaryDataViewModel EmployeeRegisterSummaryDataViewModel
		{
			get { return this.DataViewModel as EmployeeRegisterSummaryDataViewModel; }
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="EmployeesRegisterSummaryView" /> class.
		/// </summary>
		public EmployeesRegisterSummaryView()
		{
			this.InitializeComponent();

			// The footer item raises Calc to get its text, and this handler supplies it for each
			// group. Subscribing after InitializeComponent is needed because the named item exists
			// only once the XAML has loaded.
			this.footerItemEntitlementsSum.Calc += this.GetTotalOfEntitlement;
		}

		/// <summary>
		/// Gets the total of entitlement.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
		private void GetTotalOfEntitlement(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A null or empty group leaves CalculationOutput unset, so the footer keeps whatever
			// text it already had.
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			decimal total = e.Group.Items
				.Cast<RFEmployeeRegisterSummaryDataModel>()
				.Sum(s => s.Entitlement);

			// N3 gives three decimals with group separators in the current culture. For example,
			// entitlements 1234.5 and 10.25 sum to 1244.75, which shows as 1,244.750 in en-US.
			e.CalculationOutput = total.ToString("N3");
		}

		/// <summary>
		///     Sets the report field.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (this.EmployeeRegisterSummaryDataViewModel != null)
			{
				// The range is written only when both dates have values, and the casts unwrap
				// them.
				if (this.EmployeeRegisterSummaryDataViewModel.FromDate != null)
					if (this.EmployeeRegisterSummaryDataViewModel.ToDate != null)
					{
						this.SetReportDateRangeField(
							(System.DateTime)this.EmployeeRegisterSummaryDataViewModel.FromDate,
							(System.DateTime)this.EmployeeRegisterSummaryDataViewModel.ToDate);
					}
			}

			this.colCustonField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(4, 0);
			this.colCustonField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(4, 1);
			this.colCustonField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(4, 2);
			// These headers are set even when the view model is null. Each value column uses
			// ListName from GetCustomLabel, so that call must return an object for slots 0, 1 and
			// 2.
			this.colCustonValue1.Header = RFDataViewModelFactory.GetCustomLabel(4, 0).ListName;
			this.colCustonValue2.Header = RFDataViewModelFactory.GetCustomLabel(4, 1).ListName;
			this.colCustonValue3.Header = RFDataViewModelFactory.GetCustomLabel(4, 2).ListName;
		}
	}
}
