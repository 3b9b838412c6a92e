using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{JobTransactionsView, JobTransactionsDataViewModel}"/>.
/// </summary>
public class JobTransactionsWorkspaceViewModel
	: ReportWorkspaceViewModelBase<JobTransactionsView, JobTransactionsDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="JobTransactionsWorkspaceViewModel"/> class.
	/// </summary>
	public JobTransactionsWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the
	/// <see cref="JobTransactionsWorkspaceViewModel"/> class
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public JobTransactionsWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
		// Unlike the -1 used by the job activity and profit and loss reports, 0 applies no extra
		// offset here. Job transaction rows therefore export at the base indentation, with no
		// shift. The value is assigned after the base constructor and replaces the base's own.
		// Using -1 here would shift these rows one level out in spreadsheet export.
		ExcelDetailIndent = 0; // Allows job transactions to not indent the report
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Job Transactions [Accrual]";

	/// <summary>
	/// Gets the descirption of the view model.
	/// </summary>
	public override string Description =>
		"Displays all the transactions that have been linked to the selected job(s).";
}
