using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
	/// <summary>
	/// Rate exceptions report. The misspelled type and view names must stay as they are, because
	/// they must match the declared view class.
	/// </summary>
	public class OtherTimeBillingReportsRateExecptionsWorkspaceViewModel : ReportWorkspaceViewModelBase<OtherTimeBillingReportsRateExecptionsView, OtherTimeBillingReportsRateExceptionsDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public OtherTimeBillingReportsRateExecptionsWorkspaceViewModel()
			: this(null)
		{
		}

		public OtherTimeBillingReportsRateExecptionsWorkspaceViewModel(RFDataParameterCollection dataParameters)
			: base(dataParameters)
		{
		}

		#region Overrides of ReportViewModelBase

		/// <summary>
		/// Gets the name of the report.
		/// </summary>
		/// <value>The name of the report.</value>
		public override string Name
		{
			// This text is shown to users as the report name, exactly as spelled.
			get { return "Rate Execptions"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "For each selected employee, lists the activity slips with rates that do not match the current rate for the employee/activity. (Only chargeable activities will be reported on.) "; }
		}

		#endregion
	}
}
