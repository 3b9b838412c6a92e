using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
	/// <summary>
	/// Activity slip summary report. Only its name and description are defined here. Data and view
	/// handling come from the base workspace through its generic type arguments.
	/// </summary>
	public class ActivitySlipSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ActivitySlipSummaryView, ActivitySlipSummaryDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public ActivitySlipSummaryWorkspaceViewModel()
			: this(null)
		{
		}

		public ActivitySlipSummaryWorkspaceViewModel(RFDataParameterCollection dataParameters)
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
			get { return "Activity Slip [Activity Summary]"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays details of selected activities, activity types, slip status and date ranges, totalled by activity with selections to subtotal by customer, employee or job."; }
		}

		#endregion
	}
}
