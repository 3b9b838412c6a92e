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
public class PriceAnalysisWorkspaceViewModel
	: ReportWorkspaceViewModelBase<PriceAnalysisView, PriceAnalysisDataViewModel>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PriceAnalysisWorkspaceViewModel"/> class.
	/// </summary>
	public PriceAnalysisWorkspaceViewModel()
		: this(null, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PriceAnalysisWorkspaceViewModel"/> class.
	/// </summary>
	/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
	/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
	public PriceAnalysisWorkspaceViewModel(
		IRFServiceContext context,
		RFDataParameterCollection dataParameters)
		: base(context, dataParameters)
	{
	}

	/// <summary>
	/// Gets the name of the view model.
	/// </summary>
	public override string Name =>
		"Price Analysis";

	/// <summary>
	/// Gets the description of the view model.
	/// </summary>
	public override string Description =>
		"Calculates the gross profit, percent margin, and percent markup of your items.";

	/// <summary>
	/// Used to bind the view in a separate method.
	/// </summary>
	public override void Bind()
	{
		// A null View, or a view that is not a ReportView, makes this test false, and the call is
		// skipped without an exception. This matches the type gate applied by the other inventory
		// screens, so this price analysis screen follows the same binding rule as they do.
		if (View is ReportView)
		{
			// Binding through the base occurs only for a ReportView. Any other view leaves this
			// screen unbound, and nothing reports an error. Any work the base Bind carries out is
			// therefore skipped in that case, and nothing signals it.
			base.Bind();
		}
	}
}
