/*
 * Report workspace view model for payables reconciliation exceptions. Besides a fixed Name and
 * Description, its constructor changes two Excel export settings inherited from the base class.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class ExceptionsPayablesReconciliationWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsPayablesReconciliationView, ExceptionsPayablesReconciliationDataViewModel>
    {
        public ExceptionsPayablesReconciliationWorkspaceViewModel()
            : this(null, null)
        { }

        public ExceptionsPayablesReconciliationWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // These are assigned after the base constructor has run, so they replace anything the
            // base set. The parameterless constructor also gets these values, because it chains to
            // this one.
            this.ExcelDetailIndent = -1;
            this.ExcelGroupHeaderP13Indent = false;
        }


        public override string Name
        {
            get { return "Payables Reconciliation Exceptions"; }
        }

        public override string Description
        {
            get { return "Displays the total outstanding, the balance of the account for tracking payables and any transactions which may have caused the imbalance."; }
        }
    }
}
