using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
	/// <summary>
	/// Sales activity summary report. Only its name and description are defined here. Data and view
	/// handling come from the base workspace through its generic type arguments.
	/// </summary>
	public class ActivitySaleSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ActivitySaleSummaryListView, ActivitySaleSummaryDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public ActivitySaleSummaryWorkspaceViewModel()
			: this(null)
		{
		}

		public ActivitySaleSummaryWorkspaceViewModel(RFDataParameterCollection dataParameters)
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
			get { return "Sales [Activity Summary]"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays the total quantity and dollar sales, summarised by customer, for selected activities within a date range."; }
		}

		#endregion
	}
}
