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
	public class InventoryCountSheetWorkspaceViewModel
		: ReportWorkspaceViewModelBase<InventoryCountSheetView, InventoryCountSheetDataViewModel>
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="InventoryCountSheetWorkspaceViewModel"/> class.
		/// </summary>
		public InventoryCountSheetWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InventoryCountSheetWorkspaceViewModel"/> class.
		/// </summary>
		/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
		/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
		public InventoryCountSheetWorkspaceViewModel(
			IRFServiceContext context,
			RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}

		/// <summary>
		/// Gets the name of the view model.
		/// </summary>
		public override string Name =>
			"Inventory Count Sheet";

		/// <summary>
		/// Gets the description of the view model.
		/// </summary>
		public override string Description =>
			"A helpful form for recording your physical inventory.";

		/// <summary>
		/// Used to bind the view in a seperate method
		/// </summary>
		public override void Bind()
		{
			// Converting with "as" gives null when View is null or of a non-ReportView type, and
			// no exception is thrown. The variable is read only by the test that follows and by
			// nothing later. Its whole purpose is to gate the call to base binding for the count
			// sheet screen on the view's type.
			var view = View as ReportView;
			if (view != null)
			{
				// The base bind is reached only when the view is a ReportView. Otherwise this
				// override does nothing: there is no binding and no error. Any behaviour that
				// depends on base binding will be silently missing whenever this count sheet is
				// hosted in a view of another type.
				base.Bind();
			}
		}
	}
}
