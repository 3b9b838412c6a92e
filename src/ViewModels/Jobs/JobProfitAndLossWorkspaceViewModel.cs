using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportViewModelBase"/>.
/// </summary>
public class JobProfitAndLossWorkspaceViewModel
	: ReportWorkspaceViewModelBase<JobProfitAndLossView, JobProfitAndLossDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="JobProfitAndLossWorkspaceViewModel"/>
	/// class.
	/// </summary>
	public JobProfitAndLossWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="JobProfitAndLossWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public JobProfitAndLossWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
		// Set after the base constructor, so this value replaces the base's own. The -1 matches
		// Job Activity [Detail]. It pulls detail rows out by one level in spreadsheet export, so
		// the job subtotals supply the only indentation of one. If this report's value differs
		// from the other job reports, its exported columns will no longer line up with theirs.
		ExcelDetailIndent = -1; // Allows job subtotals to indent the report by 1
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Job Profit & Loss Statement";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"A P&L report totaling only those transactions assigned to the selected job.";

}
