/*
 * Report workspace view model for receivables reconciliation exceptions. It sets a fixed Name and
 * Description and otherwise relies on the base class.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class ExceptionsReceivablesReconciliationWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsReceivablesReconciliationView, ExceptionsReceivablesReconciliationDataViewModel>
    {
        /// <summary>
        /// Chains with a null context and null data parameters; the empty braces add nothing after
        /// that call.
        /// </summary>
        public ExceptionsReceivablesReconciliationWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Forwards both arguments unchanged. Unlike the payables counterpart, it leaves the Excel
        /// indent settings at whatever the base assigns.
        /// </summary>
        public ExceptionsReceivablesReconciliationWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "Receivables Reconciliation Exceptions"; }
        }

        public override string Description
        {
            get { return "Displays the total outstanding, the balance of the account for tracking receivables and any transactions which may have caused the imbalance."; }
        }
    }
}
