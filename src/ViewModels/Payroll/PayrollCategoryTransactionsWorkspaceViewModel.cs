using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase{PayrollCategoryTransactionsView, PayrollCategoryTransactionsDataViewModel}"/>.
/// </summary>
public class PayrollCategoryTransactionsWorkspaceViewModel
	: ReportWorkspaceViewModelBase<PayrollCategoryTransactionsView, PayrollCategoryTransactionsDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PayrollCategoryTransactionsWorkspaceViewModel"/>
	/// class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public PayrollCategoryTransactionsWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name => "Payroll Category Transactions [Accrual]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Displays all the transactions that are linked to the selected payroll category.";

}
