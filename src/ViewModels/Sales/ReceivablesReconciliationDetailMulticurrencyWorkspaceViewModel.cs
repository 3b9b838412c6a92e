/*
 * Pairs the multicurrency receivables reconciliation detail view with the same data view model,
 * name and description used by the single-currency detail workspace, so the view type is the only
 * difference; everything else is inherited from the report workspace base.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// The second type argument is the shared detail data view model, so data handling matches the
    /// single-currency detail report.
    /// </summary>
    public class ReceivablesReconciliationDetailMulticurrencyWorkspaceViewModel : ReportWorkspaceViewModelBase<
                         ReceivablesReconciliationDetailMulticurrencyView, ReceivablesReconciliationDetailDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ReceivablesReconciliationDetailMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        public ReceivablesReconciliationDetailMulticurrencyWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ReceivablesReconciliationDetailMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParams">The data parameters.</param>
        public ReceivablesReconciliationDetailMulticurrencyWorkspaceViewModel
            (IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        public override string Name
        {
            // Same name as the single-currency detail workspace.
            get { return "Receivables Reconciliation [Detail]"; }
        }

        public override string Description
        {
            // Detail format means one line per invoice, as opposed to the summary workspace's one
            // line per customer.
            get { return "List of receivables as of a selected date presented in detail (one line per invoice) format."; }
        }
    }
}
