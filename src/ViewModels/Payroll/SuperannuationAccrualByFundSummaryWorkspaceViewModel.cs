using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{TView, TDataViewModel}"/>.
/// </summary>
public class SuperannuationAccrualByFundSummaryWorkspaceViewModel
	: ReportWorkspaceViewModelBase<SuperannuationAccrualByFundSummaryView, SuperannuationAccrualByFundSummaryDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SuperannuationAccrualByFundSummaryWorkspaceViewModel"/>
	/// class.
	/// </summary>
	public SuperannuationAccrualByFundSummaryWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SuperannuationAccrualByFundSummaryWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public SuperannuationAccrualByFundSummaryWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_SuperannuationAccrualByFundSummary_Title");

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_SuperannuationAccrualByFundSummary_Desc");

}
