/*
 * Provides the workspace view model for the accrual-basis GST detail report, pairing GstDetailView
 * with GstDetailAccrualDataViewModel through the generic report base class. Name comes from a
 * localised resource key. Description is chosen each time it is read, from the compliance region
 * in the data model factory's product profile. Two RFDescription attributes hold a default text
 * and an NZ-tagged one. The getter returns the first text only when the region is AU and the
 * second for any other region. The constructors do nothing beyond handing the context and
 * parameters to the base class.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Integrations.ViewModels.Modules;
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
	/// GST Detail (Accrual) Report View Model
	/// </summary>
	[RFSubViewModel(typeof(GstDetailAccrualDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a listing of invoices, bills (charged, but not necessarily collected or paid), cheques and deposits with the GST amounts for the selected date range, sorted by GST code.")]
	[RFDescription(ComplianceRegion.NZ, "Provides a listing of transactions with the GST amounts charged (but not necessarily collected or paid) for the selected date range, sorted by tax code.")]
	public class GstDetailAccrualWorkspaceViewModel : ReportWorkspaceViewModelBase<GstDetailView, GstDetailAccrualDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public GstDetailAccrualWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Hands the context and parameters to the base class, with null as its third argument.
		/// </summary>
		public GstDetailAccrualWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
				// Returns whatever the lookup for this key yields, unchanged, with no fallback
				// text if that result is null or empty.
				return RFLocalisationUtil.GetRFLocalisedText("Report_GST_Detail_Accrual");
			}
		}

		public override string Description
		{
			//NZ and BB have diffrent descriptions.
			get
			{
				// The region is read from the shared factory on every access, so the text follows
				// the current product profile. Example: a profile with region AU gets the
				// invoices-and-bills wording, while NZ or any other region gets the transactions
				// wording below.
				if (DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.AU)
				{
					return "Provides a listing of invoices, bills (charged, but not necessarily collected or paid), cheques and deposits with the GST amounts for the selected date range, sorted by GST code.";
				}
				else
				{
					return "Provides a listing of transactions with the GST amounts charged (but not necessarily collected or paid) for the selected date range, sorted by tax code.";
				}
			}
		}

		#endregion
	}
}
