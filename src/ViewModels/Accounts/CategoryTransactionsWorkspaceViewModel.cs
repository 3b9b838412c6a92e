/*
 * Report workspace view model that binds CategoryTransactionsView to
 * CategoryTransactionsDataViewModel. It adds no logic beyond a fixed Name and Description and
 * leaves loading and binding to the base class.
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

    public class CategoryTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoryTransactionsView, CategoryTransactionsDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null data parameters, so
        /// any handling of those nulls is up to the base class.
        /// </summary>
        public CategoryTransactionsWorkspaceViewModel()
            : this(null, null)
        { }

        public CategoryTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "Cost Centre Transactions [Accrual]"; }
        }

        public override string Description
        {
            get { return "Displays all the transactions that have been assigned to the selected cost centre(s)."; }
        }
    }
}
