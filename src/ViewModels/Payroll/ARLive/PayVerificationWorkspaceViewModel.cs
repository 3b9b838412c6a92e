using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll.ARLive;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll.ARLive;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{PayVerificationView, PayVerificationDataViewModel}"/>.
/// </summary>
public class PayVerificationWorkspaceViewModel
	: ReportWorkspaceViewModelBase<PayVerificationView, PayVerificationDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PayVerificationWorkspaceViewModel"/>
	/// class.
	/// </summary>
	public PayVerificationWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PayVerificationWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public PayVerificationWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name => "Payroll Verification";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description => "Payroll Verification";
}
