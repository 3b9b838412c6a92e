/*
 * Report workspace view model that pairs ProfitAndLossLastYearView with
 * ProfitAndLossLastYearDataViewModel. It only supplies a fixed Name and Description and leaves
 * loading and binding to the base class.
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

    public class ProfitAndLossLastYearWorkspaceViewModel : ReportWorkspaceViewModelBase<ProfitAndLossLastYearView, ProfitAndLossLastYearDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null data parameters.
        /// </summary>
        public ProfitAndLossLastYearWorkspaceViewModel()
            : this(null, null)
        { }

        public ProfitAndLossLastYearWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "Profit & Loss [With Last Year]"; }
        }

        public override string Description
        {
            // A constant string; the periods being compared are not consulted here.
            get { return "Compares the net activity of your income, cost of sales, expense, other income, and other expense accounts for the selected period(s) to the activity for the same period(s) last year."; }
        }
    }
}
