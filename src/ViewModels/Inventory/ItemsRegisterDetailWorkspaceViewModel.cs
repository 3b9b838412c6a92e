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
	/// Item Register Detail Report View Model.
	/// </summary>
	[RFSubViewModel(typeof(ItemsRegisterDetailDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("This report displays every sale, purchase, adjustment and transfer for the selected item(s) within a date range.")]
	public class ItemsRegisterDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemsRegisterDetailView, ItemsRegisterDetailDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Parameterless constructor chains to the main one with a null context and null
		/// parameters, so both paths run the same base setup.
		/// </summary>
		public ItemsRegisterDetailWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Context and data parameters go straight to the base; the third base argument is always
		/// null here.
		/// </summary>
		public ItemsRegisterDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
			// Returns a fixed literal, so the name is the same in every language and product
			// edition.
			get
			{
				// Not localised as per spec.
				return "Items Register [Detail]";
			}
		}

		/// <summary>
		/// Fixed text; it repeats the class attribute's description without the opening "This
		/// report".
		/// </summary>
		public override string Description
		{
			get
			{
				// Not localised as per spec.
				return "Displays every sale, purchase, adjustment and transfer for the selected item(s) within a date range.";
			}
		}

		#endregion

		#region Bind Overrides

		/// <summary>
		/// Binding runs only when the view is a ReportView. Any other view, including a null one,
		/// skips binding altogether and nothing is bound.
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
				// Reached only for a ReportView, so the base binding never sees a null view or a
				// FormReportView.
				base.Bind();
			}
		}

		#endregion
	}
}
