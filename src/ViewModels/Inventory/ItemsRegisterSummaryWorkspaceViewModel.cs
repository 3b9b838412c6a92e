using VALNEVIK.Huxley.Data.API.Models;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;
using VALNEVIK.Huxley.RF.Resources.Localisation;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Services.Reports.Extensions;
using VALNEVIK.Huxley.UI.API.Configuration;
using VALNEVIK.Huxley.UI.API.Controls.Constants;
using VALNEVIK.Huxley.UI.Framework.Constants;
using VALNEVIK.Huxley.UI.Framework.Events;
using VALNEVIK.Huxley.UI.Framework.Extensions;
using VALNEVIK.Huxley.UI.Framework.Utilities.Navigation;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// Item Register Summary Report View Model.
	/// </summary>
	[RFSubViewModel(typeof(ItemsRegisterSummaryDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("This template displays the quantity and value for the selected item(s) as of a particular date.")]
	public class ItemsRegisterSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemsRegisterSummaryView, ItemsRegisterSummaryDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Parameterless constructor chains to the main one with null context and parameters, so
		/// there is a single setup path.
		/// </summary>
		public ItemsRegisterSummaryWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Everything is handed to the base; the third base argument is always null.
		/// </summary>
		public ItemsRegisterSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
				// Fixed literal, shown unchanged whatever the language or edition.
				return "Items Register [Summary]";
			}
		}

		public override string Description
		{
			get
			{
				// Same wording as the class attribute, minus its opening "This template".
				return "Displays the quantity and value for the selected item(s) as of a particular date.";
			}
		}

		#endregion

		#region Bind Overrides

		/// <summary>
		/// Binding is skipped unless the view is a ReportView, which also covers a null view; a
		/// FormReportView print preview is left unbound.
		/// </summary>
		public override void Bind()
		{
			/* This check is necessary to stop this behaviour being run in the report preview
			 * inside the Print dialog (which uses a FormReportView).
			 * This behaviour checks how it's own data should be bound in Excel, which isn't
			 * necessary in a preview and will cause errors in the Wash due to a NULL View.
			 */
			if (this.View is ReportView)
			{
				// Only reached with a ReportView, so the base binding never sees a null view or a
				// preview view.
				base.Bind();
			}
		}

		#endregion
	}
}
