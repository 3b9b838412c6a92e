namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	using System.Windows;
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Views.Base;
	using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

	/// <summary>
	/// Interaction logic for PaymentSummariesVerificationView.xaml
	/// </summary>
	public partial class PaymentSummariesVerificationView : ReportView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PaymentSummariesVerificationView" /> class.
		/// </summary>
		public PaymentSummariesVerificationView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The on loaded.
		/// </summary>
		/// <param name="e">
		/// The e.
		/// </param>
		protected override void OnLoaded(RoutedEventArgs e)
		{
			base.OnLoaded(e);
			// The page is switched to landscape margins after the base load handling runs.
			this.SetReportPageMargin(PageMarginName.ReportLandscape);
		}

		/// <summary>
		/// The set base report fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			// If the data view model is some other type, the heading keeps its markup text.
			var dv = this.DataViewModel as PaymentSummariesVerificationDataViewModel;

			if (dv != null)
			{
				// For example 30 June 2024 gives "Year Ending 30 June 2024". The month name
				// follows the current culture.
				this.txtPayrollYearEnding.Text = string.Format("Year Ending {0}", dv.PayrollYearEndingDate.ToString("dd MMMM yyyy"));
			}
		}
	}
}
