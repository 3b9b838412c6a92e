using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{SuperannuationEmployeeAdviceDetailView, SuperannuationEmployeeAdviceDetailDataViewModel}"/>.
/// </summary>
public class SuperannuationEmployeeAdviceDetailWorkspaceViewModel
	: ReportWorkspaceViewModelBase<SuperannuationEmployeeAdviceDetailView, SuperannuationEmployeeAdviceDetailDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SuperannuationEmployeeAdviceDetailWorkspaceViewModel"/>
	/// class.
	/// </summary>
	public SuperannuationEmployeeAdviceDetailWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SuperannuationEmployeeAdviceDetailWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public SuperannuationEmployeeAdviceDetailWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name => "Employee Superannuation Advice [Detail]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Prints the Employee Superannuation Advice (Detail) report which will list all " +
		"amounts accrued on behalf of employees by superannuation category.";

}
