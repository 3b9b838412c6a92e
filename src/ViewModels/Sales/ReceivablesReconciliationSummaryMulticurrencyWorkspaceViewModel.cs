/*
 * Pairs the multicurrency receivables reconciliation summary view with the summary data view
 * model, name and description shared by the single-currency summary workspace. The view type is
 * the only difference, and all behaviour comes from the report workspace base.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Uses the summary data view model rather than the detail one paired with the detail
    /// workspaces.
    /// </summary>
    public class ReceivablesReconciliationSummaryMulticurrencyWorkspaceViewModel : ReportWorkspaceViewModelBase<
                         ReceivablesReconciliationSummaryMulticurrencyView, ReceivablesReconciliationSummaryDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ReceivablesReconciliationSummaryMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        public ReceivablesReconciliationSummaryMulticurrencyWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ReceivablesReconciliationSummaryMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParams">The data parameters.</param>
        public ReceivablesReconciliationSummaryMulticurrencyWorkspaceViewModel
            (IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        public override string Name
        {
            // Shared with the single-currency summary workspace.
            get { return "Receivables Reconciliation [Summary]"; }
        }

        public override string Description
        {
            // Matches the single-currency summary wording word for word.
            get { return "List of receivables as of a selected date presented in summary (one line per customer) format."; }
        }
    }
}
