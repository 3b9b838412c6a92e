/*
 * Report workspace view model that pairs ProfitAndLossAccrualView with
 * ProfitAndLossAccrualDataViewModel. It only supplies a fixed Name and Description, and loading
 * and binding are left to the base class.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class ProfitAndLossAccrualWorkspaceViewModel : ReportWorkspaceViewModelBase<ProfitAndLossAccrualView, ProfitAndLossAccrualDataViewModel>
    {
        /// <summary>
        /// Passes null for both the context and the data parameters.
        /// </summary>
        public ProfitAndLossAccrualWorkspaceViewModel() : this(null, null)
        { }

        public ProfitAndLossAccrualWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "Profit & Loss Statement"; }
        }

        public override string Description
        {
            // Fixed text; nothing here reads the selected periods or the accounting method.
            get { return "Using an accrual accounting method calculates income, cost of sales, expenses, other income and other expense values for the selected period(s)."; }
        }
    }
}
