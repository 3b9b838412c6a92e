using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{JobReimbursableExpensesView, JobReimbursableExpensesDataViewModel}"/>.
/// </summary>
public class JobReimbursableExpensesWorkSpaceViewModel
	: ReportWorkspaceViewModelBase<JobReimbursableExpensesView, JobReimbursableExpensesDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="JobReimbursableExpensesWorkSpaceViewModel"/> class.
	/// </summary>
	public JobReimbursableExpensesWorkSpaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="JobReimbursableExpensesWorkSpaceViewModel"/> class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public JobReimbursableExpensesWorkSpaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Job Reimbursable Expenses";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Displays all the reimbursable expenses that have been linked to the selected job(s).";
}
