using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Single-currency receivables reconciliation with one line per invoice as of a chosen date.
    /// </summary>
    public class ReceivablesReconciliationDetailWorkspaceViewModel :
               ReportWorkspaceViewModelBase<ReceivablesReconciliationDetailView, ReceivablesReconciliationDetailDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesReconciliationDetailWorkspaceViewModel"/> class.
        /// </summary>
        public ReceivablesReconciliationDetailWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesReconciliationDetailWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParams">The data params.</param>
        public ReceivablesReconciliationDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        /// <summary>
        /// The multicurrency detail screen uses the same title, so the title alone does not show
        /// which view is open.
        /// </summary>
        public override string Name
        {
            get { return "Receivables Reconciliation [Detail]"; }
        }

        public override string Description
        {
            get { return "List of receivables as of a selected date presented in detail (one line per invoice) format."; }
        }
    }
}
