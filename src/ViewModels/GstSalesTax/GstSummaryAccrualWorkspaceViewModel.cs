/*
 * Provides the workspace view model for the accrual-basis GST summary report, linking
 * GstSummaryView with GstSummaryAccrualDataViewModel through the generic report base class.
 * GstSummaryView is shared with the cash summary class. The name is a localised lookup. The
 * description is chosen on each read from the product profile's compliance region: AU gets the
 * invoices-and-bills wording and any other region gets the sales, purchases and journal wording.
 * The RFDescription attributes store the same two texts, with the second tagged NZ.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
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
	/// GST Summary (Accrual) Report View Model
	/// </summary>
	[RFSubViewModel(typeof(GstSummaryAccrualDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a summary of GST charged on invoices, bills (not necessarily collected or paid), cheques and deposits within a date range, sorted by GST code.")]
	[RFDescription(ComplianceRegion.NZ, "Provides a summary of GST charged (but not necessarily collected or paid) on sales, purchases and general journal entries within a date range, sorted by tax code.")]
	public class GstSummaryAccrualWorkspaceViewModel : ReportWorkspaceViewModelBase<GstSummaryView, GstSummaryAccrualDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public GstSummaryAccrualWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Hands both arguments to the base class, passing null as its third argument.
		/// </summary>
		public GstSummaryAccrualWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
				// Returns the looked-up text directly, with no fallback when it is null or empty.
				return RFLocalisationUtil.GetRFLocalisedText("Report_GST_Summary_Accrual");
			}
		}

		public override string Description
		{
			//NZ & BB have diffrent descriptions, so use the one that's applicable
			get
			{
				// The region is compared against AU only. For example, NZ or any other region that
				// is not AU reaches the else branch and its tax-code wording.
				if (DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.AU)
				{
					return "Provides a summary of GST charged on invoices, bills (not necessarily collected or paid), cheques and deposits within a date range, sorted by GST code.";
				}
				else
				{
					return "Provides a summary of GST charged (but not necessarily collected or paid) on sales, purchases and general journal entries within a date range, sorted by tax code.";
				}
			}
		}

		#endregion
	}
}
