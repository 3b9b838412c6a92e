/*
 * Defines the workspace view model for a report that lists customer payments with their GST
 * collected amounts. It binds GstCollectedAdjustmentView to GstCollectedDataViewModel through the
 * generic report base class. The RFSubViewModel attribute registers it as the workspace usage of
 * that data view model, and the RFDescription attribute carries the same text that Description
 * returns. Both constructors end in the base constructor; the parameterless one chains in with a
 * null context and null parameters. Name and Description are fixed English strings, so editing one
 * text without the attribute leaves the two out of step.
 */
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax;
using VALNEVIK.Huxley.RF.Resources.Localisation;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Services.Reports.Extensions;
using VALNEVIK.Huxley.RF.Services.Reports.Utilities;
using VALNEVIK.Huxley.UI.API.Configuration;
using VALNEVIK.Huxley.UI.API.Controls.Constants;
using VALNEVIK.Huxley.UI.Framework.Extensions;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.GstSalesTax
{
	/// <summary>
	/// GST Collected Adjustments Report View Model.
	/// </summary>
	[RFSubViewModel(typeof(GstCollectedDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a listing of customer payments, cheques and deposits with the GST collected amounts for the selected payment date range, sorted by GST code.")]
	public class GstCollectedAdjustmentWorkspaceViewModel : ReportWorkspaceViewModelBase<GstCollectedAdjustmentView, GstCollectedDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the GstCollectedAdjustmentWorkspaceViewModel class.
		/// </summary>
		public GstCollectedAdjustmentWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the GstCollectedAdjustmentWorkspaceViewModel class.
		/// </summary>
		/// <param name="context">the RFServiceContext.</param>
		public GstCollectedAdjustmentWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
			: base(context, dataParams, null)
		{
			// Nothing to do here.
		}

		#endregion
		#region Name and Description

		/// <summary>
		/// Returns a fixed title whose dash is an en dash character, not a hyphen, so any search or
		/// comparison on this title must use that exact character.
		/// </summary>
		public override string Name
		{
			// Not localized.
			get
			{
				return "GST Collected Adjustments [Detail – Payments]";
			}
		}

		public override string Description
		{
			// Not localized.
			get
			{
				// The wording is identical to the class's RFDescription attribute; change both
				// together to keep them matching.
				return "Provides a listing of customer payments, cheques and deposits with the GST collected amounts for the selected payment date range, sorted by GST code.";
			}
		}

		#endregion
	}
}
