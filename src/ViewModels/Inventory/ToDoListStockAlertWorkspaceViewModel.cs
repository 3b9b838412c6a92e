using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels.Excel;
using VALNEVIK.Huxley.RF.API.Core.ViewModels.PrintTemplates;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;
using VALNEVIK.Huxley.RF.Resources.Localisation;
using VALNEVIK.Huxley.RF.Services.Reports.Extensions;
using VALNEVIK.Huxley.RF.Services.Reports.Interfaces;
using VALNEVIK.Huxley.RF.Services.Reports.Utilities;
using VALNEVIK.Huxley.UI.API.Configuration;
using VALNEVIK.Huxley.UI.API.Controls.Constants;
using VALNEVIK.Huxley.UI.Framework.Extensions;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// To Do List - Stock Alert Report View Model.
	/// </summary>
	[RFSubViewModel(typeof(ToDoListStockAlertDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Displays the list of items needing to be reordered (or auto-built) from the To Do List Window.")]
	public class ToDoListStockAlertWorkspaceViewModel : ReportWorkspaceViewModelBase<ToDoListStockAlertView, ToDoListStockAlertDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public ToDoListStockAlertWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Forwards both arguments to the base class, with null as its third argument.
		/// </summary>
		public ToDoListStockAlertWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters, null)
		{
		}

		#endregion

		#region Name and Description

		/// <summary>
		/// Gets the name of the report to be displayed in the UI.
		/// </summary>
		public override string Name
		{
			get
			{
				// Not localised as per spec.
				return "To Do List - Stock Alert";
			}
		}

		public override string Description
		{
			get
			{
				// Identical to the class's RFDescription attribute text; keep them matching when
				// either is edited.
				return "Displays the list of items needing to be reordered (or auto-built) from the To Do List Window.";
			}
		}

		#endregion
	}
}
