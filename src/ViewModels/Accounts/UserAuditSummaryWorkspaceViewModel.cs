/*
 * Report workspace view model that pairs UserAuditSummaryView with UserAuditSummaryDataViewModel.
 * It only supplies a fixed Name and Description and leaves the rest to the base class.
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

    public class UserAuditSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<UserAuditSummaryView, UserAuditSummaryDataViewModel>
    {
        /// <summary>
        /// Passes null for both the service context and the data parameters to the two-argument
        /// constructor.
        /// </summary>
        public UserAuditSummaryWorkspaceViewModel()
            : this(null, null)
        { }

        public UserAuditSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "Session Security Audit"; }
        }

        public override string Description
        {
            get { return "A security report, listing when users logon and logoff and when user passwords are changed."; }
        }
    }
}
