/*
 * Defines the workspace view model for the invoice tax code exceptions report, linking
 * TaxCodeExceptionsInvoiceView to TaxCodeExceptionsInvoiceDataViewModel through the generic report
 * base class. Name comes from one resource key. Description picks between two keys by the product
 * code in the factory's product profile: BB uses its own key and every other product uses the
 * general description key. Each getter turns a null or empty lookup into string.Empty. The
 * RFDescription attributes hold the two matching English texts, split by ProductCode and
 * ExcludedProductCode on BB.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax;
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
	/// Tax Code Exceptions – Invoice Report View Model
	/// </summary>
	[RFSubViewModel(typeof(TaxCodeExceptionsInvoiceDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("For each tax code exception in selected transactions, provide the general ledger account, description, dollar amounts and total amounts.", ExcludedProductCode = ProductCode.BB)]
	[RFDescription("For each tax code exception in selected transactions, provide the general ledger account, description and dollar amounts.", ProductCode = ProductCode.BB)]
	public class TaxCodeExceptionsInvoiceWorkspaceViewModel : ReportWorkspaceViewModelBase<TaxCodeExceptionsInvoiceView, TaxCodeExceptionsInvoiceDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public TaxCodeExceptionsInvoiceWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Forwards both arguments to the base class, with null as its third argument.
		/// </summary>
		public TaxCodeExceptionsInvoiceWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
			: base(context, dataParams, null)
		{
			// Nothing to do here.
		}

		#endregion

		#region Name and Description

		public override string Name
		{
			get
			{
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeExceptions_Invoice_Name");
				// A null or empty lookup falls through to string.Empty, so Name is never null but
				// can be blank.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}

				return string.Empty;
			}
		}

		public override string Description
		{
			get
			{
				// BB has a diffrent description to other products
				var caption = DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.BB ?
					RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeExceptions_Invoice_Desc_BusinessBasic")
					: RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeExceptions_Invoice_Desc");

				// The product code is read on each access. Example: a BB profile uses the
				// BB-specific key, and if that lookup is null or empty the getter returns
				// string.Empty without trying the general key.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}

				return string.Empty;
			}
		}

		#endregion
	}
}
