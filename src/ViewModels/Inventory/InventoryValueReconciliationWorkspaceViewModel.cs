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
	public class InventoryValueReconciliationWorkspaceViewModel
		: ReportWorkspaceViewModelBase<InventoryValueReconciliationView, InventoryValueReconciliationDataViewModel>
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="InventoryValueReconciliationWorkspaceViewModel"/> class.
		/// </summary>
		public InventoryValueReconciliationWorkspaceViewModel()
			: this(null, null)
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="InventoryValueReconciliationWorkspaceViewModel"/> class.
		/// </summary>
		/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
		/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
		public InventoryValueReconciliationWorkspaceViewModel(
			IRFServiceContext context,
			RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}


		/// <summary>
		/// Gets the name of the view model.
		/// </summary>
		public override string Name =>
			"Inventory Value Reconciliation";

		/// <summary>
		/// Gets the description of the view model.
		/// </summary>
		public override string Description =>
			"Reconciles the balances of your inventory asset accounts with values of the associated " +
			"inventoried items as of a particular date.";

		/// <summary>
		/// Used to bind the view in a seperate method
		/// </summary>
		public override void Bind()
		{
			// The "as" cast gives null for a null View or a non-ReportView, and no exception is
			// thrown. The variable is read only by the null check that follows. This is the same
			// type gate used by the other inventory reports, applied here before the
			// reconciliation view can be bound.
			var view = View as ReportView;
			if (view != null)
			{
				// The base bind is called only when the view is a ReportView. Otherwise this
				// override returns without binding and without any error. Anything the base Bind
				// sets up for the reconciliation report is therefore absent, with no sign of it,
				// in every other case.
				base.Bind();
			}
		}
	}
}
