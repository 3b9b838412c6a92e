/*
 * Defines the workspace view model for the detailed tax information reconciliation report, linking
 * TaxInformationReconciliationDetailView to its data view model through the generic report base
 * class. Name and Description each look up a localised resource key first. When that lookup
 * returns null or an empty string, they fall back to fixed English text. The fallback description
 * is the same text as the RFDescription attribute, and the constructors only forward to the base.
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
	/// Tax Information Reconciliation [Detail] Report View Model
	/// </summary>
	[RFSubViewModel(typeof(TaxInformationReconciliationDetailDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a listing of tax charged for the selected period and compares this with the balance of the appropriate tax collected/paid account(s).")]
	public class TaxInformationReconciliationDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<TaxInformationReconciliationDetailView, TaxInformationReconciliationDetailDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public TaxInformationReconciliationDetailWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Forwards the context and parameters to the base class, with null as its third argument.
		/// </summary>
		public TaxInformationReconciliationDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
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
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxInformationReconciliation_Detail_Name");
				// Both null and empty lookup results skip this branch. Example: an empty result
				// returns the English title below.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}
				return "Tax Information Reconciliation [Detail]";
			}
		}

		public override string Description
		{
			get
			{
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxInformationReconciliation_Detail_Desc");
				// Same fallback rule as Name. A non-empty localised text wins, otherwise the
				// English text matching the class attribute is returned.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}
				return "Provides a listing of tax charged for the selected period and compares this with the balance of the appropriate tax collected/paid account(s).";
			}
		}

		#endregion
	}
}
