using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{SuperannuationPaymentsByFundView, SuperannuationPaymentsByFundDataViewModel}"/>.
/// </summary>
public class SuperannuationPaymentsByFundViewModel
	: ReportWorkspaceViewModelBase<SuperannuationPaymentsByFundView, SuperannuationPaymentsByFundDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SuperannuationPaymentsByFundViewModel"/> class.
	/// </summary>
	public SuperannuationPaymentsByFundViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SuperannuationPaymentsByFundViewModel"/> class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public SuperannuationPaymentsByFundViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name => "Superannuation Payments By Fund";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Displays any superannuation contributions that have been paid to their relevant " +
		"superannuation funds, for all or selected funds, within a given date range.";

}
