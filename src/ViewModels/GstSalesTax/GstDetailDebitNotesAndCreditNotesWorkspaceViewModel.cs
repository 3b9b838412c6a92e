/*
 * Supplies the workspace view model for the GST detail report on debit and credit notes, linking
 * GstDetailDebitNotesAndCreditNotesView to its data view model through the generic report base
 * class. Unlike the region-based GST classes, both Name and Description branch on the product code
 * in the data model factory's product profile. BB gets the credit-note-only wording and every
 * other product gets the debit-and-credit wording. The two RFDescription attributes mirror that
 * split, one with ProductCode and one with ExcludedProductCode set to BB. Name texts come from
 * localised resource keys, while Description texts are fixed English strings.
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
	/// GST Detail (Debit Notes &amp; Credit Notes) Report View Model
	/// </summary>
	[RFSubViewModel(typeof(GstDetailDebitNotesAndCreditNotesDataViewModel), ViewModelUsage.WorkspaceViewModel)]
    [RFDescription(ExcludedProductCode = ProductCode.BB, Description = "Provides a listing of Debit and Credit notes with the GST amounts for the selected date range, sorted by GST code.")]
	[RFDescription(ProductCode = ProductCode.BB, Description = "Provides a listing of Credit notes with the GST amounts for the selected date range, sorted by GST code.")]
	public class GstDetailDebitNotesAndCreditNotesWorkspaceViewModel : ReportWorkspaceViewModelBase<GstDetailDebitNotesAndCreditNotesView, GstDetailDebitNotesAndCreditNotesDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public GstDetailDebitNotesAndCreditNotesWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}
		
		/// <summary>
		/// Passes both arguments to the base class, with null as its third argument.
		/// </summary>
		public GstDetailDebitNotesAndCreditNotesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
				// The product code is read from the shared factory on every access. Example: a BB
				// profile gets the credit-notes resource key, and any other product code gets the
				// combined debit-and-credit key.
				if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.BB)
				{
					return RFLocalisationUtil.GetRFLocalisedText("Report_GST_Detail_Credit_Notes");
				}
				else
				{
					return RFLocalisationUtil.GetRFLocalisedText("Report_GST_Detail_Debit_Notes_And_Credit_Notes");
				}
			}
		}

		public override string Description
		{
			// Not localized.
			get
			{
                //Business Basic has a diffrent description to other products
                if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.BB)
				{
					// Matches the RFDescription attribute marked ProductCode BB; change both
					// together.
					return "Provides a listing of Credit notes with the GST amounts for the selected date range, sorted by GST code.";
				}
				else
				{
					// Matches the RFDescription attribute that excludes BB; any product code other
					// than BB ends up here.
					return "Provides a listing of Debit and Credit notes with the GST amounts for the selected date range, sorted by GST code.";
				}
			}
		}

		#endregion
	}
}
