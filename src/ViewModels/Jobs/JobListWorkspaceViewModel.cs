using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportViewModelBase"/>.
/// </summary>
public class JobListWorkspaceViewModel : ReportWorkspaceViewModelBase<JobListView, JobListDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="JobListWorkspaceViewModel"/>
	/// class.
	/// </summary>
	public JobListWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="JobListWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The current <see cref=" IRFServiceContext"/></param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/> for the object. </param>
	public JobListWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Jobs List";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Display job list information including job levels.";

}
