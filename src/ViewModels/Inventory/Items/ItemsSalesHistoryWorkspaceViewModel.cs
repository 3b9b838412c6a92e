/*
 * Defines the workspace view model for the item sales history report, linking
 * ItemsSalesHistoryView with ItemsSalesHistoryDataViewModel through the generic report base class.
 * The RFSubViewModel attribute registers it against that data view model. Name and Description
 * return fixed English strings, and the description repeats the RFDescription attribute text word
 * for word. The constructors do nothing beyond handing their arguments to the base.
 */
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory.Items;
using VALNEVIK.Huxley.RF.Services.Reports.Utilities;
using VALNEVIK.Huxley.UI.API.Configuration;
using VALNEVIK.Huxley.UI.API.Controls.Constants;
using VALNEVIK.Huxley.UI.Framework.Extensions;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory.Items
{
	/// <summary>
	/// Item Sales History View Model - Workspace.
	/// </summary>
	[RFSubViewModel(typeof(ItemsSalesHistoryDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Displays the total dollar, unit and cost of sales by month for the current and previous financial years - for use with Excel.")]
	public class ItemsSalesHistoryWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemsSalesHistoryView, ItemsSalesHistoryDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public ItemsSalesHistoryWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Forwards both arguments to the base class, with null as its third argument.
		/// </summary>
		public ItemsSalesHistoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters, null)
		{
		}

		#endregion

		#region Name and Description

		public override string Name
		{
			get
			{
				// Not localised as per spec.
				return "Item Sales History";
			}
		}

		public override string Description
		{
			get
			{
				// Not localised as per spec.
				return "Displays the total dollar, unit and cost of sales by month for the current and previous financial years - for use with Excel.";
			}
		}

		#endregion
	}
}
