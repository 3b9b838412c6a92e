/*
 * Binds the summary payables reconciliation view to its data view model on the shared workspace
 * base and supplies constant name and description strings.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PayablesReconciliationSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<PayablesReconciliationSummaryView, PayablesReconciliationSummaryDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with null for both context and data parameters.
        /// </summary>
        public PayablesReconciliationSummaryWorkspaceViewModel() : this(null, null)
        {
        }

        public PayablesReconciliationSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) : base(context, dataParams)
        {
        }

        public override string Name => "Payables Reconciliation [Summary]";

        /// <summary>
        /// Both strings are constants, fixed regardless of the data parameters.
        /// </summary>
        public override string Description => "List of payables as of a selected date presented in summary (one line per supplier) format.";
    }
}
