using System.Collections.Generic;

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
	/// Price List Summary Report View Model.
	/// </summary>
	[RFSubViewModel(typeof(PriceListSummaryDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("This template displays a list of item prices.")]
	public class PriceListSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<PriceListSummaryView, PriceListSummaryDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Parameterless constructor chains to the main one with null context and parameters, so
		/// there is a single setup path.
		/// </summary>
		public PriceListSummaryWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Arguments go straight to the base with a null third argument.
		/// </summary>
		public PriceListSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
			// Fixed literal, not taken from localised resources.
			get
			{
				// Not localised as per spec.
				return "Price List [Summary]";
			}
		}

		public override string Description
		{
			// Shorter than the attribute's text, which opens with "This template".
			get
			{
				// Not localised as per spec.
				return "Displays a list of item prices.";
			}
		}

		#endregion

		#region Bind Overrides

		/// <summary>
		/// Binding runs only for a ReportView; a null view or a FormReportView preview skips it.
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
				// Only reached with a ReportView, so the base never binds against a null or
				// preview view.
				base.Bind();
			}
		}

		#endregion
	}
}
