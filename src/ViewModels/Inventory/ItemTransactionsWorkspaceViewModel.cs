using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase"/>.
/// </summary>
public class ItemTransactionsWorkspaceViewModel
	: ReportWorkspaceViewModelBase<ItemTransactionsView, ItemTransactionsDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ItemTransactionsWorkspaceViewModel"/> class.
	/// </summary>
	public ItemTransactionsWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ItemTransactionsWorkspaceViewModel"/> class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public ItemTransactionsWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Item Transactions";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Displays all the transactions that have affected the value and/or quantity of inventory on hand for the selected item(s).";
}
