using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// Implementation of <see cref="ReportWorkspaceViewModelBase"/>
	/// </summary>
	public class AnalyseInventorySummaryWorkspaceViewModel
		: ReportWorkspaceViewModelBase<AnalyseInventorySummaryView, AnalyseInventorySummaryDataViewModel>
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyseInventorySummaryWorkspaceViewModel"/> class.
		/// </summary>
		public AnalyseInventorySummaryWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyseInventorySummaryWorkspaceViewModel"/> class.
		/// </summary>
		/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
		/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
		public AnalyseInventorySummaryWorkspaceViewModel(
			IRFServiceContext context,
			RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}

		/// <summary>
		/// Gets the name of the view model.
		/// </summary>
		public override string Name =>
			"Analyse Inventory [Summary]";

		/// <summary>
		/// Gets the description of the view model.
		/// </summary>
		public override string Description =>
			"Your current \"order book.\" Looks at your sales orders and purchase orders to figure " +
			"out items on hand, items on order from suppliers and items promised to customers.";

		/// <summary>
		/// Used to bind the view in a seperate method
		/// </summary>
		public override void Bind()
		{
			// View is converted with "as", so a view that is not a ReportView, or a null View,
			// gives null here instead of throwing an exception. The local variable is used only
			// for the null test below and is never read afterwards. It works purely as a type
			// check that decides whether binding takes place for this summary report.
			var view = View as ReportView;
			if (view != null)
			{
				// Binding goes through the base only when the view is a ReportView. For any other
				// view, including a null View, this method returns without binding anything and
				// without raising an error. So an unbound screen for this report does not cause an
				// exception; it shows up only as a view that never received its bindings.
				base.Bind();
			}
		}
	}
}
