/*
 * Provides the workspace view model for the cash-basis GST summary report, linking GstSummaryView,
 * which the accrual summary class also uses, with GstSummaryCashDataViewModel through the generic
 * report base class. The name comes from a localised resource key. The description is picked on
 * every read from the compliance region in the data model factory's product profile. AU receives
 * the customer and supplier payments wording and any other region the shorter collected-and-paid
 * wording. The class attributes carry the same pair of texts, the second tagged NZ.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Model.TerminalServices;
using VALNEVIK.Huxley.RF.Core.Services.TerminalServicesAdapter.ServiceManagers;
using VALNEVIK.Huxley.RF.Data.Models;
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
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.GstSalesTax
{
	/// <summary>
	/// GST Summary (Cash) Report View Model
	/// </summary>
	[RFSubViewModel(typeof(GstSummaryCashDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a summary of GST collected or paid from customer payments, supplier payments, cheques and deposits for the selected payment date range, sorted by GST code.")]
	[RFDescription(ComplianceRegion.NZ, "Provides a summary of GST collected and GST paid for the selected payment date range, sorted by tax code.")]
	public class GstSummaryCashWorkspaceViewModel : ReportWorkspaceViewModelBase<GstSummaryView, GstSummaryCashDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public GstSummaryCashWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Hands the context and parameters to the base class, with null as its third argument.
		/// </summary>
		public GstSummaryCashWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters, null)
		{
			// Nothing to do here.
		}

		#endregion

		#region Name and Description

		public override string Name
		{
			get
			{
				// Passes the lookup result through unchanged, so a null or empty result reaches
				// the UI as is.
				return RFLocalisationUtil.GetRFLocalisedText("Report_GST_Summary_Cash");
			}
		}

		public override string Description
		{
			//NZ & BB have diffrent descriptions, so use the one that's applicable
			get
			{
				// Only an AU profile gets this wording. Example: with region NZ the comparison is
				// false and the getter returns the collected-and-paid text below.
				if (DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.AU)
				{
					return "Provides a summary of GST collected or paid from customer payments, supplier payments, cheques and deposits for the selected payment date range, sorted by GST code.";
				}
				else
				{
					return "Provides a summary of GST collected and GST paid for the selected payment date range, sorted by tax code.";
				}
			}
		}

		#endregion
	}
}
