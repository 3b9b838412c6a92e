using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportViewModelBase"/>.
/// </summary>
public class JobExceptionsInvoiceWorkspaceViewModel
	: ReportWorkspaceViewModelBase<JobExceptionsInvoiceView, JobExceptionsInvoiceDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="JobExceptionsInvoiceWorkspaceViewModel"/>
	/// class.
	/// </summary>
	public JobExceptionsInvoiceWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="JobExceptionsInvoiceWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParams">The <see cref="RFDataParameterCollection"/>.</param>
	public JobExceptionsInvoiceWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParams)
		: base(context, dataParams)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Job Exceptions [Invoice Transactions]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"This report displays a list of all Sales and Purchase transactions that have not been assigned to a job, " +
		"within the specified date range.";

}
