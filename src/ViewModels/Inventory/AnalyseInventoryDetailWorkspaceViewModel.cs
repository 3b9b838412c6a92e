using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// Implementation of <see cref="ReportViewModelBase"/>
	/// </summary>
	public class AnalyseInventoryDetailWorkspaceViewModel
		: ReportWorkspaceViewModelBase<AnalyseInventoryDetailView, AnalyseInventoryDetailDataViewModel>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyseInventoryDetailWorkspaceViewModel"/> class.
		/// </summary>
		public AnalyseInventoryDetailWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AnalyseInventoryDetailWorkspaceViewModel"/> class.
		/// </summary>
		/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
		/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
		public AnalyseInventoryDetailWorkspaceViewModel(
			IRFServiceContext context,
			RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}

		/// <summary>
		/// Gets the name of the view model.
		/// </summary>
		public override string Name =>
			"Analyse Inventory [Detail]";

		/// <summary>
		/// Gets the description of the view model.
		/// </summary>
		public override string Description =>
			"Displays a list of all sales orders and purchase orders that include the selected item.";

		/// <summary>
		/// Used to bind the view in a seperate method
		/// </summary>
		public override void Bind()
		{
			// The "as" cast returns null, rather than throwing, when View is null or is some other
			// view type. The local exists only for the null check below and is not used after it.
			// Other inventory screens make the same test with an "is" pattern instead, and either
			// form keeps the same rule about when binding is allowed.
			var view = View as ReportView;
			if (view != null)
			{
				// The base binding runs only for a ReportView. Every other case falls through
				// silently, with no binding and no exception. Anything the base Bind sets up is
				// therefore absent whenever this detail report is shown in a view of a different
				// type, and no error points to it.
				base.Bind();
			}
		}
	}
}
