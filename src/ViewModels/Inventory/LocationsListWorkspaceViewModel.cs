/*
 * Defines the workspace view model for the locations list report, linking LocationsListView with
 * LocationsListDataViewModel through the generic report base class. The RFSubViewModel attribute
 * registers it as the workspace usage of that data view model. Its name and description are fixed
 * English strings. The constructors only pass their arguments through to the base.
 */
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Shared.Extensions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;
using VALNEVIK.Huxley.RF.Resources.Localisation;
using VALNEVIK.Huxley.RF.Services.Reports.Extensions;
using VALNEVIK.Huxley.RF.Services.Reports.Utilities;
using VALNEVIK.Huxley.UI.API.Controls.Constants;
using VALNEVIK.Huxley.UI.Framework.Extensions;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// Locations ListWorkspaceViewModel.
	/// </summary>
	[RFSubViewModel(typeof(LocationsListDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("This report provides the location information for each location stored in the data file.")]
	public class LocationsListWorkspaceViewModel : ReportWorkspaceViewModelBase<LocationsListView, LocationsListDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public LocationsListWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Forwards the context and parameters to the base class, with null as its third argument.
		/// </summary>
		public LocationsListWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters, null)
		{
		}

		#endregion

		#region Name and Description

		/// <summary>
		/// Gets the name of this workspace/report to be displayed in the UI.
		/// </summary>
		public override string Name
		{
			get
			{
				// Not localised as per spec.
				return "Locations List";
			}
		}

		public override string Description
		{
			get
			{
				// Same text as the RFDescription attribute on the class; change both together.
				return "This report provides the location information for each location stored in the data file.";
			}
		}

		#endregion
	}
}
