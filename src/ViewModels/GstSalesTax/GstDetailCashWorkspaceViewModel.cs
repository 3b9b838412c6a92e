/*
 * Provides the workspace view model for the cash-basis GST detail report. It pairs GstDetailView,
 * which the accrual detail class also uses, with GstDetailCashDataViewModel through the generic
 * report base class, and the RFSubViewModel attribute registers it against that data view model.
 * Name is a localised lookup. Description is chosen on each read from the product profile's
 * compliance region: AU gets the customer and supplier payments wording, and every other region
 * gets the shorter transactions wording. The class attributes hold both texts, with the second
 * tagged NZ, and the constructors only forward to the base.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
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
	/// GST Detail (Cash) Report View Model
	/// </summary>
	[RFSubViewModel(typeof(GstDetailCashDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a listing of customer payments, supplier payments, cheques and deposits with the GST collected or paid amounts for the selected payment date range, sorted by GST code.")]
	[RFDescription(ComplianceRegion.NZ, "Provides a list of transactions with the GST amounts collected and/or paid for the selected date range, sorted by tax code.")]
	public class GstDetailCashWorkspaceViewModel : ReportWorkspaceViewModelBase<GstDetailView, GstDetailCashDataViewModel>
	{
		#region Constructor
		/// <summary>
		/// Default Constructor
		/// </summary>
		public GstDetailCashWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Initializes a new instance of the GstDetailCashWorkspaceViewModel class.
		/// </summary>
		/// <param name="context">the RFServiceContext.</param>
		public GstDetailCashWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
			: base(context, dataParams, null)
		{
		}
		#endregion

		#region Name and Description

		public override string Name
		{
			get
			{
				// Returns the localised text for this key as it comes back, with no English
				// fallback when the lookup yields nothing.
				return RFLocalisationUtil.GetRFLocalisedText("Report_GST_Detail_Cash");
			}
		}

		public override string Description
		{
			//NZ & BB have diffrent descriptions, so use the one that's applicable
			get
			{
				// Only AU takes this branch, and the region is read afresh on each get. Example: a
				// profile in NZ, or in any other non-AU region, falls through to the else branch
				// and gets the tax-code wording.
				if (DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.AU)
				{
					return "Provides a listing of customer payments, supplier payments, cheques and deposits with the GST collected or paid amounts for the selected payment date range, sorted by GST code.";
				}
				else
				{
					return "Provides a list of transactions with the GST amounts collected and/or paid for the selected date range, sorted by tax code.";
				}
			}
		}

		#endregion
	}
}
