/*
 * Report workspace view model that pairs DefaultAccountsListView with
 * DefaultAccountsListDataViewModel, with no logic of its own beyond its Name and Description.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
    using VALNEVIK.Huxley.RF.Resources.Languages;

    #endregion

    public class DefaultAccountsListWorkspaceViewModel : ReportWorkspaceViewModelBase<DefaultAccountsListView, DefaultAccountsListDataViewModel>
    {
        /// <summary>
        /// This is the only constructor, so unlike the other view models here this one cannot be
        /// created without arguments.
        /// </summary>
        public DefaultAccountsListWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) 
            : base(context, dataParameters)
        { }

        public override string Name
        {
            // Name is read from a string resource, while Description stays a literal.
            get { return RFStrings.Title_Account_LinkedAccounts; }
        }

        public override string Description
        {
            get { return "A list of all basic linked accounts."; }
        }
    }
}
