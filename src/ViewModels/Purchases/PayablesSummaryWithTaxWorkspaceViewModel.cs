/*
 * Registers the payables summary with tax report. Unlike the constant-text workspaces, it resolves
 * its name and description through the localisation lookup and falls back to built-in English
 * text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PayablesSummaryWithTaxWorkspaceViewModel: ReportWorkspaceViewModelBase<PayablesSummaryWithTaxView, PayablesSummaryWithTaxDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null parameters.
        /// </summary>
        public PayablesSummaryWithTaxWorkspaceViewModel() : this(null, null)
        {
        }

        public PayablesSummaryWithTaxWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) : base(context, dataParams)
        {
        }

        public override string Name
        {
            get
            {
                // The lookup runs on every read of the property; nothing is cached.
                string name = RFLocalisationUtil.GetRFLocalisedText("Report_PayablesSummaryWithTax_Name");
                // A null or empty lookup result falls back to the literal name, so the property
                // never returns empty.
                return !string.IsNullOrEmpty(name) ? name : "Payables Summary With Tax";
            }
        }

        public override string Description
        {
            get
            {
                string description = RFLocalisationUtil.GetRFLocalisedText("Report_PayablesSummaryWithTax_Description");
                // Same fallback rule as Name.
                return !string.IsNullOrEmpty(description) ? description : "A list of payables with tax amounts as of a selected date presented in summary (one line per supplier) format.";
            }
        }
    }
}
