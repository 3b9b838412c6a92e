using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{JobActivitySummaryView,
/// JobActivitySummaryDataViewModel}"/>.
/// </summary>
public class JobActivitySummaryViewModel : ReportWorkspaceViewModelBase<JobActivitySummaryView, JobActivitySummaryDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="JobActivitySummaryViewModel"/> class.
	/// </summary>
	public JobActivitySummaryViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="JobActivitySummaryViewModel"/> class.
	/// </summary>
	/// <param name="context">The current <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/> for the object.</param>
	public JobActivitySummaryViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Job Activity [Summary]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Displays only the totals of every job within the selected " +
		"account for a given date range and journal(s). " +
			"(Note: does not include purged transactions.)";

}
