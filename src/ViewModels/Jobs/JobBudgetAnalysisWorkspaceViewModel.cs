using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportViewModelBase"/>.
/// </summary>
public class JobBudgetAnalysisWorkspaceViewModel
	: ReportWorkspaceViewModelBase<JobBudgetAnalysisView, JobBudgetAnalysisDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="JobBudgetAnalysisWorkspaceViewModel"/>
	/// class.
	/// </summary>
	public JobBudgetAnalysisWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="JobBudgetAnalysisWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public JobBudgetAnalysisWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Jobs [Budget Analysis]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Compares your current profit for the selected job(s) with your budgeted amounts, " +
		"taking into account the completion percentages for each job.";

}
