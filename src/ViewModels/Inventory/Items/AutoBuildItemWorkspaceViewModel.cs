/*
 * Defines the workspace view model for the auto-build items report, linking AutoBuildItemView with
 * AutoBuildItemDataViewModel through the generic report base class. The RFSubViewModel attribute
 * registers it as the workspace usage of that data view model. Its name and description are fixed
 * English strings, and the description matches the RFDescription attribute. The constructors only
 * forward to the base.
 */
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items;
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
	/// AutoBuild Item Report View Model.
	/// </summary>
	[RFSubViewModel(typeof(AutoBuildItemDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Displays the sub-assembly items and average costs for selected manufactured items.")]
	public class AutoBuildItemWorkspaceViewModel : ReportWorkspaceViewModelBase<AutoBuildItemView, AutoBuildItemDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public AutoBuildItemWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Forwards the context and parameters to the base class, with null as its third argument.
		/// </summary>
		public AutoBuildItemWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
				return "Auto-Build Items";
			}
		}

		public override string Description
		{
			get
			{
				// Not localised as per spec.
				return "Displays the sub-assembly items and average costs for selected manufactured items.";
			}
		}

		#endregion
	}
}
