/*
 * Report workspace for cash-based account transactions. It pairs AccountTransactionsCashView with
 * AccountTransactionsCashDataViewModel and adds only a fixed name and description. All other
 * behaviour is inherited from ReportWorkspaceViewModelBase.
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
    public class AccountTransactionsCashWorkspaceViewModel : ReportWorkspaceViewModelBase<AccountTransactionsCashView, AccountTransactionsCashDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public AccountTransactionsCashWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public AccountTransactionsCashWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // A string literal, not read from the resource strings.
            get { return "Account Transactions [Cash]"; }
        }

        public override string Description
        {
            get { return "Provides a listing of cash based transactions attached to income, cost of sales, expenses, other income and other expense accounts within a date range."; }
        }
    }
}
