using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// Item list detail report. It overrides Bind only to skip binding entirely when the view is
	/// not a ReportView. Everything else comes from the base workspace.
	/// </summary>
	public class ItemsListDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemsListDetailView, ItemsListDetailDataViewModel>
	{
		public ItemsListDetailWorkspaceViewModel()
			: this(null)
		{
		}

		public ItemsListDetailWorkspaceViewModel(RFDataParameterCollection dataParameters)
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
			get { return "Item List [Detail]"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays your items and most corresponding item information."; }
		}

		/// <summary>
		/// Binding is skipped, not failed, when View is null or of another type.
		/// </summary>
		public override void Bind()
		{
			var view = View as ReportView;
			if (view != null)
			{
				base.Bind();
			}
		}

		#endregion
	}
}
