using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// Items location summary report. Only its name and description are defined here. Data and view
	/// handling come from the base workspace through its generic type arguments.
	/// </summary>
	public class ItemsLocationSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemsLocationSummaryView, ItemsLocationSummaryDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public ItemsLocationSummaryWorkspaceViewModel()
			: this(null)
		{
		}

		public ItemsLocationSummaryWorkspaceViewModel(RFDataParameterCollection dataParameters)
			: base(dataParameters)
		{
		}

		#region Overrides of ReportViewModelBase

		/// <summary>
		/// Gets the name of the report.
		/// </summary>
		/// <value>The name of the report.</value>
		public override string Name
		{
			get { return "Items Location Summary"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Provides item on-hand quantity for each inventory location."; }
		}

		#endregion
	}
}
