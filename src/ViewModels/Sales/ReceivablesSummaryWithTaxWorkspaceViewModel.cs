/*
 * Supplies the receivables-with-tax summary report to the report workspace base. Both the name and
 * the description first try a localised lookup by key. Each falls back to built-in English text
 * when that lookup yields null or an empty string, and the lookup runs again on every read.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Collections;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.Framework.Behaviours.BehaviourTypes;
using VALNEVIK.Huxley.UI.Framework.Controls.Enums;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid.Columns.Storage;
using VALNEVIK.Huxley.UI.Framework.Utilities.ScreenLauncher;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

using VALNEVIK.Huxley.RF.Core.Presentation.Services;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
	/// <summary>
	/// A report on the receivables with tax amounts, one line per customer, as of a selected date.
	/// </summary>
	public class ReceivablesSummaryWithTaxWorkspaceViewModel : ReportWorkspaceViewModelBase<ReceivablesSummaryWithTaxView, ReceivablesSummaryWithTaxDataViewModel>
	{
		#region Constructors

		/// <summary>
		/// Chains with a null context and null parameters.
		/// </summary>
		public ReceivablesSummaryWithTaxWorkspaceViewModel()
			: this(null, null)
		{ }

		/// <summary>
		/// Creates a new instance of a ReceivablesSummaryWithTaxWorkspaceViewModel with the specified parameters.
		/// </summary>
		public ReceivablesSummaryWithTaxWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
		: base(context, dataParams, null)
		{ }

		#endregion
		
		#region Properties

		public override string Name
		{
			get {
				// Fetched on each access, so the result follows whatever the localisation source
				// returns at that moment.
				var reportName = RFLocalisationUtil.GetRFLocalisedText("Report_ReceivablesSummaryWithTax_Name");
				// For example, an empty lookup result gives "Receivables Summary With Tax". Any
				// non-empty result, even one that is only whitespace, is used as it is.
				return !string.IsNullOrEmpty(reportName) ? reportName : "Receivables Summary With Tax";
			}
		}

		public override string Description
		{
            get {
				var reportDescription = RFLocalisationUtil.GetRFLocalisedText("Report_ReceivablesSummaryWithTax_Description");
				// Same test as Name, with its own key and its own fallback sentence.
				return !string.IsNullOrEmpty(reportDescription) ? reportDescription : "A list of receivables with tax amounts as of a selected date presented in summary (one line per customer) format.";
			}
		
		}
		#endregion
	}
}
