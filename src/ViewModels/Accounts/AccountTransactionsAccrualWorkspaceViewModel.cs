/*
 * Report workspace for accrual account transactions. It binds AccountTransactionsAccrualView to
 * AccountTransactionsAccrualDataViewModel through the base class and adds only a fixed name and
 * description. Loading, binding and export all come from ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.UI.Framework.HuxleyDispatcher;
using VALNEVIK.Huxley.RF.API.ApplicationServices;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class AccountTransactionsAccrualWorkspaceViewModel : ReportWorkspaceViewModelBase<AccountTransactionsAccrualView, AccountTransactionsAccrualDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public AccountTransactionsAccrualWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public AccountTransactionsAccrualWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // A string literal, not read from the resource strings.
            get { return "Account Transactions [Accrual]"; }
        }

        public override string Description
        {
            get { return "This report displays either the debit or credit side of any transaction attached to the selected account(s), in the selected source journal(s) within the period range. It does not display the entire transaction."; }
        }
    }
}
