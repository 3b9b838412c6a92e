/*
 * Defines the workspace view model for the cash tax code exceptions report, linking
 * TaxCodeExceptionsCashView to TaxCodeExceptionsCashDataViewModel through the generic report base
 * class. Name and Description come only from localised resource keys. When a lookup gives null or
 * empty text the getter returns string.Empty, so callers receive a non-null string that may hold
 * no text. The RFDescription attribute holds an English text that Description does not fall back
 * to.
 */
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Database;
using VALNEVIK.Huxley.RF.API.Core.Formats;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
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

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.GstSalesTax
{
	/// <summary>
	/// Tax Code Exceptions – Cash Report View Model
	/// </summary>
	[RFSubViewModel(typeof(TaxCodeExceptionsCashDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("For each tax code exception in payment transactions, displaying the general ledger account, description, dollar amounts and total amounts.")]
	public class TaxCodeExceptionsCashWorkspaceViewModel : ReportWorkspaceViewModelBase<TaxCodeExceptionsCashView, TaxCodeExceptionsCashDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public TaxCodeExceptionsCashWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Forwards the context and parameters to the base class, with null as its third argument.
		/// </summary>
		public TaxCodeExceptionsCashWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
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
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeExceptions_Cash_Name");
				// A null lookup result becomes string.Empty below, and an empty one is returned as
				// that same empty value.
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
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeExceptions_Cash_Desc");
				// Same rule as Name: there is no English fallback, so a failed lookup leaves the
				// description empty.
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
