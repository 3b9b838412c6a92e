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
public class SuperannuationAccrualByFundDetailWorkspaceViewModel
	: ReportWorkspaceViewModelBase<SuperannuationAccrualByFundDetailView, SuperannuationAccrualByFundDetailDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SuperannuationAccrualByFundDetailWorkspaceViewModel"/> class.
	/// </summary>
	public SuperannuationAccrualByFundDetailWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see
	/// cref="SuperannuationAccrualByFundDetailWorkspaceViewModel"/> class.
	/// </summary>
	/// <param name="context">
	/// The <see cref="IRFServiceContext"/> to pass to the <see
	/// cref="ReportViewModelBase.DataViewModel"/>.
	/// </param>
	/// <param name="dataParameters">
	/// The <see cref="RFDataParameterCollection"/> to pass to the <see
	/// cref="ReportViewModelBase.DataViewModel"/>. The data view model will fill its
	/// <see cref="RFDataParameterCollection"/> using this collection.
	/// </param>
	public SuperannuationAccrualByFundDetailWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_SuperannuationAccrualByFundDetail_Title");

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_SuperannuationAccrualByFundDetail_Desc");

}
