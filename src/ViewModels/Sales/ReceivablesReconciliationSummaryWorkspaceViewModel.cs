using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Single-currency receivables reconciliation with one line per customer as of a chosen date.
    /// </summary>
    public class ReceivablesReconciliationSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<
                                   ReceivablesReconciliationSummaryView, ReceivablesReconciliationSummaryDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesReconciliationSummaryWorkspaceViewModel"/> class.
        /// </summary>
        public ReceivablesReconciliationSummaryWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesReconciliationSummaryWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParams">The data params.</param>
        public ReceivablesReconciliationSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        /// <summary>
        /// The multicurrency summary screen uses the same title, so the title alone does not show
        /// which view is open.
        /// </summary>
        public override string Name
        {
            get { return "Receivables Reconciliation [Summary]"; }
        }

        public override string Description
        {
            get { return "List of receivables as of a selected date presented in summary (one line per customer) format."; }
        }
    }
}
