using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Jobs;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{JobActivityDetailView,
/// JobActivityDetailDataViewModel}"/>.
/// </summary>
public class JobActivityDetailViewModel : ReportWorkspaceViewModelBase<JobActivityDetailView, JobActivityDetailDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="JobActivityDetailViewModel"/> class.
	/// </summary>
	public JobActivityDetailViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="JobActivityDetailViewModel"/> class.
	/// </summary>
	/// <param name="context">The current <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/> for the object.</param>
	public JobActivityDetailViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
		// ExcelDetailIndent is set after the base constructor has run, so this value replaces
		// whatever the base assigned. At -1, detail rows in spreadsheet export sit one level
		// further out than they otherwise would, which leaves the job subtotal rows as the ones
		// carrying the single level of indentation. Changing it shifts every detail row's column
		// in the exported sheet.
		ExcelDetailIndent = -1; // Allows job subtotals to indent the document by 1
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Job Activity [Detail]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Displays every transaction assigned to a job within the given date " +
		"range and journal(s) for each selected account. " +
			"(Note: does not include purged transactions.)";

}
