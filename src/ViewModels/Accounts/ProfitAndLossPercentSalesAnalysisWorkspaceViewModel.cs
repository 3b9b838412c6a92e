/*
 * Report workspace view model that pairs ProfitAndLossPercentSalesAnalysisView with its data view
 * model. It only supplies a fixed Name and Description and relies on the base class for everything
 * else.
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

    public class ProfitAndLossPercentSalesAnalysisWorkspaceViewModel : ReportWorkspaceViewModelBase<ProfitAndLossPercentSalesAnalysisView, ProfitAndLossPercentSalesAnalysisDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null data parameters.
        /// </summary>
        public ProfitAndLossPercentSalesAnalysisWorkspaceViewModel()
            : this(null, null)
        { }

        public ProfitAndLossPercentSalesAnalysisWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "Profit & Loss [% Sale Analysis]"; }
        }

        public override string Description
        {
            // Constant text; the percentages it describes are not computed anywhere in this class.
            get { return "Calculates all your P&L accounts as a percent of total sales, then compares the percents to last year and to your budgeted activity for the same period."; }
        }
    }
}
