/*
 * Defines the workspace view model for the summary tax information reconciliation report, linking
 * TaxInformationReconciliationSummaryView to its data view model through the generic report base
 * class. Unlike the detail variant, its constructor sets ExcelDetailIndent to 1 after base
 * construction. The parameterless constructor chains into that constructor, so both construction
 * paths get the setting. Name and Description try a localised key first and fall back to fixed
 * English text when the lookup is null or empty.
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
	/// Tax Information Reconciliation [Summary] Report View Model
	/// </summary>
	[RFSubViewModel(typeof(TaxInformationReconciliationSummaryDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Provides a summary of tax charged for the selected period and compares this with the balance of the appropriate tax collected/paid account(s).")]
	public class TaxInformationReconciliationSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<TaxInformationReconciliationSummaryView, TaxInformationReconciliationSummaryDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with nulls, so this path also reaches the
		/// ExcelDetailIndent assignment.
		/// </summary>
		public TaxInformationReconciliationSummaryWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		public TaxInformationReconciliationSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
			: base(context, dataParams, null)
		{
			// Runs after the base constructor, so any value the base constructor gave this
			// property is overwritten with 1.
			ExcelDetailIndent = 1;
		}

		#endregion

		#region Name and Description

		public override string Name
		{
			get
			{
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxInformationReconciliation_Summary_Name");
				// A null or empty lookup result skips this branch, and the English summary title
				// below is returned.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}
				return "Tax Information Reconciliation [Summary]";
			}
		}

		public override string Description
		{
			get
			{
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxInformationReconciliation_Summary_Desc");
				// Same fallback rule as Name. The English text below matches the RFDescription
				// attribute on the class.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}
				return "Provides a summary of tax charged for the selected period and compares this with the balance of the appropriate tax collected/paid account(s).";
			}
		}

		#endregion
	}
}
