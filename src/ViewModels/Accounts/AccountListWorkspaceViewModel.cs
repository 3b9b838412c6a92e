/*
 * Two report workspace view models for the accounts list, a detail variant and a summary variant.
 * Each only pairs a view type with a data view model type and supplies a fixed name and
 * description. Everything else they do comes from ReportWorkspaceViewModelBase.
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
    /// <summary>
    /// Detail variant: pairs AccountDetailListView with AccountDetailDataViewModel.
    /// </summary>
    public class AccountListDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<AccountDetailListView, AccountDetailDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public AccountListDetailWorkspaceViewModel()
            : this(null, null)
        {
        }

        public AccountListDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // A string literal, unlike the resource-backed names used by some other reports.
            get { return "Accounts List [Detail]"; }
        }

        public override string Description
        {
            get { return "A listing of all accounts with type, level, cheque status, and current balance."; }
        }
    }

    /// <summary>
    /// Summary variant: pairs AccountListView with AccountSummaryDataViewModel, and has the same
    /// two constructors as the detail variant.
    /// </summary>
    public class AccountListSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<AccountListView, AccountSummaryDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public AccountListSummaryWorkspaceViewModel()
            : this(null, null)
        {
        }

        public AccountListSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            get { return "Accounts List [Summary]"; }
        }

        public override string Description
        {
            get { return "A listing of all accounts and their balances."; }
        }
    }
}
