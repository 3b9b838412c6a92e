/*
 * Defines the workspace view model for the transaction tax codes report, linking
 * TransactionTaxCodesView and TransactionTaxCodesDataViewModel through the generic report base
 * class. Name and Description come only from localised resource keys and return string.Empty when
 * the lookup is null or empty. The getters make no region check in code, although the
 * RFDescription attributes carry a default text and an NZ-tagged one. The constructors only
 * forward to the base.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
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
	/// Transaction Tax Codes  Report View Model
	/// </summary>
	[RFSubViewModel(typeof(TransactionTaxCodesDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provide a list of Transaction Tax Codes, displaying the tax rate, collected/paid accounts and other information.")]
	[RFDescription(ComplianceRegion.NZ, "Provide a list of Transaction GST Codes, displaying the GST rate and other information.")]
	public class TransactionTaxCodesWorkspaceViewModel : ReportWorkspaceViewModelBase<TransactionTaxCodesView, TransactionTaxCodesDataViewModel>
	{
		private string[] AU_REPORT_TITLE = new string[] { "Transaction Tax Codes" };
		private string[] NZ_REPORT_TITLE = new string[] { "Transaction GST Codes" };

		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public TransactionTaxCodesWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Forwards both arguments to the base class, with null as its third argument.
		/// </summary>
		public TransactionTaxCodesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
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
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TransactionTaxCodes_Title");
				// A null or empty lookup falls through to string.Empty, so the title can be blank
				// but never null.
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
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TransactionTaxCodes_Desc");

				// There is no English fallback here, unlike the variance and reconciliation
				// classes; a failed lookup yields an empty description.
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
