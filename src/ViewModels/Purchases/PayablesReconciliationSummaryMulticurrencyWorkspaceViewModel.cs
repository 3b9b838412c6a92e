/*
 * Registers the multicurrency summary payables reconciliation report. It uses its own view with
 * the same summary data view model type as the plain summary workspace.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PayablesReconciliationSummaryMulticurrencyWorkspaceViewModel : ReportWorkspaceViewModelBase<PayablesReconciliationSummaryMulticurrencyView,PayablesReconciliationSummaryDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null parameters.
        /// </summary>
        public PayablesReconciliationSummaryMulticurrencyWorkspaceViewModel():this(null, null)
        {
        }

        public PayablesReconciliationSummaryMulticurrencyWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) : base(context, dataParams)
        {
        }

        /// <summary>
        /// This is the same name as the plain summary report.
        /// </summary>
        public override string Name => "Payables Reconciliation [Summary]";

        public override string Description => "List of payables as of a selected date presented in summary (one line per supplier) format.";
    }
}
