/*
 * Defines the workspace view model for the tax amount variance report, linking
 * TaxAmountVarianceView and TaxAmountVarianceDataViewModel through the generic report base class.
 * Name and Description each try a localised resource key first. When that lookup gives null or an
 * empty string, they fall back to a fixed English string, so neither property returns null or
 * empty. The fallback description matches the RFDescription attribute text.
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
	/// Tax Amount Variance Report View Model
	/// </summary>
	[RFSubViewModel(typeof(TaxAmountVarianceDataViewModel), ViewModelUsage.WorkspaceViewModel)]
	[RFDescription("Display transactions where one or more tax amounts were edited, calculating a variance between posted and calculated tax amounts.")]
	public class TaxAmountVarianceWorkspaceViewModel : ReportWorkspaceViewModelBase<TaxAmountVarianceView, TaxAmountVarianceDataViewModel>
	{
		#region Constructor

		/// <summary>
		/// Chains to the two-argument constructor with a null context and null parameters.
		/// </summary>
		public TaxAmountVarianceWorkspaceViewModel()
			: this(null, null)
		{
			// Nothing to do here.
		}

		/// <summary>
		/// Forwards both arguments to the base class, with null as its third argument.
		/// </summary>
		public TaxAmountVarianceWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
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
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxAmountVariance_Name");
				// IsNullOrEmpty treats a null and an empty lookup result alike. For example, an
				// empty result skips this branch and the English title below is returned.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}
				return "Tax Amount Variance";
			}
		}

		public override string Description
		{
			get
			{
				var caption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxAmountVariance_Desc");
				// Same fallback rule as Name. A non-empty localised description wins; otherwise
				// the English text, which matches the RFDescription attribute, is returned.
				if (!string.IsNullOrEmpty(caption))
				{
					return caption;
				}
				return "Display transactions where one or more tax amounts were edited, calculating a variance between posted and calculated tax amounts.";
			}
		}

		#endregion
	}
}
