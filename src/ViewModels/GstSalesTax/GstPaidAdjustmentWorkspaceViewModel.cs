/*
 * Defines the workspace view model for the GST paid adjustments report, joining
 * GstPaidAdjustmentView and GstPaidDataViewModel through the generic report base class. It is the
 * supplier-side mirror of the GST collected adjustments class. Its name and description are fixed
 * English strings, and its constructors do nothing but forward to the base.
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
using VALNEVIK.Huxley.RF.Services.Reports.Extensions;
using VALNEVIK.Huxley.RF.Services.Reports.Utilities;
using VALNEVIK.Huxley.UI.API.Configuration;
using VALNEVIK.Huxley.UI.API.Controls.Constants;
using VALNEVIK.Huxley.UI.Framework.Extensions;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.GstSalesTax
{
	/// <summary>
	/// GST Paid Adjustments Report View Model
	/// </summary>
	[RFSubViewModel(typeof(GstPaidDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a listing of supplier payments, cheques and deposits with the GST paid amounts for the selected payment date range, sorted by GST code.")]
	public class GstPaidAdjustmentWorkspaceViewModel : ReportWorkspaceViewModelBase<GstPaidAdjustmentView, GstPaidDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public GstPaidAdjustmentWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Forwards the context and parameters to the base class, with null as its third argument.
		/// </summary>
		public GstPaidAdjustmentWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
			: base(context, dataParams, null)
		{
			// Nothing to do here.
		}

		#endregion

		#region Name and Description

		public override string Name
		{
			// Not localized.
			get
			{
				// The dash in this title is an en dash, the same character as in the collected
				// adjustments title.
				return "GST Paid Adjustments [Detail – Payments]";
			}
		}

		public override string Description
		{
			// Not localized.
			get
			{
				// Same text as the class's RFDescription attribute; keep the two identical.
				return "Provides a listing of supplier payments, cheques and deposits with the GST paid amounts for the selected payment date range, sorted by GST code.";
			}
		}

		#endregion
	}
}
