/*
 * Pairs the detailed payables reconciliation view with its data view model on the common workspace
 * base. The report needs no behaviour beyond constant display text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PayablesReconciliationDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<PayablesReconciliationDetailView,PayablesReconciliationDetailDataViewModel>
    {
        /// <summary>
        /// Passes null for both the service context and the data parameters to the constructor
        /// below.
        /// </summary>
        public PayablesReconciliationDetailWorkspaceViewModel():this(null, null)
        {
        }

        public PayablesReconciliationDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) : base(context, dataParams)
        {
        }

        public override string Name => "Payables Reconciliation [Detail]";

        public override string Description => "List of payables as of a selected date presented in detail (one line per bill) format.";
    }
}
