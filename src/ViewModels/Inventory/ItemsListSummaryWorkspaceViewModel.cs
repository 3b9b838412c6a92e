using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory;

/// <summary>
/// Implementation of <see cref="ReportWorkspaceViewModelBase"/>.
/// </summary>
public class ItemsListSummaryWorkspaceViewModel
	: ReportWorkspaceViewModelBase<ItemsListSummaryView, ItemsListSummaryDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ItemsListSummaryWorkspaceViewModel"/> class.
	/// </summary>
	public ItemsListSummaryWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ItemsListSummaryWorkspaceViewModel"/> class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public ItemsListSummaryWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Item List [Summary]";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Displays your items, including the primary supplier, units on hand, total value of " +
		"items in inventory and the current selling price of the item.";

	/// <summary>
	/// Used to bind the view in a seperate method.
	/// </summary>
	public override void Bind()
	{
		// The "is" pattern is false for a null View and for every non-ReportView type, so neither
		// case throws here. This is the same gate that other inventory screens write as an "as"
		// cast with a null check. Any change to the rule should be made to all the inventory
		// screens together so they stay consistent.
		if (View is ReportView)
		{
			// Base binding happens only when the view is a ReportView. In every other case the
			// method returns with nothing bound and no exception, so a missing binding on this
			// items list screen produces no visible error.
			base.Bind();
		}
	}
}
