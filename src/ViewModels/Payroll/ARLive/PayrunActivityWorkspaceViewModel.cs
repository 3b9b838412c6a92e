using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll.ARLive;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll.ARLive;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{PayrunActivityView, PayrunActivityDataViewModel}"/>.
/// </summary>
public class PayrunActivityWorkspaceViewModel
	: ReportWorkspaceViewModelBase<PayrunActivityView, PayrunActivityDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PayrunActivityWorkspaceViewModel"/> class.
	/// </summary>
	public PayrunActivityWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PayrunActivityWorkspaceViewModel"/> class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public PayrunActivityWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name => "Payrun Activity [Detailed]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Preview of wages, taxes, deductions, entitlements and employer expenses in the payrun.";
}
