/*
 * Wires the summary aged payables view to its data view model on the shared workspace base and
 * gives the report a constant name and description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PayablesAgeingSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<PayablesAgeingSummaryView,PayablesAgeingSummaryDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null data parameters.
        /// </summary>
        public PayablesAgeingSummaryWorkspaceViewModel():this(null, null)
        {
        }

        /// <summary>
        /// All setup is left to the base; this constructor adds nothing.
        /// </summary>
        public PayablesAgeingSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) : base(context, dataParams)
        {
        }

        public override string Name => "Aged Payables [Summary]";

        public override string Description => "For each selected supplier, displays a single line with the current balance due followed by the ageing of that balance.";
    }
}
