/*
 * Report workspace that pairs the P&L budget analysis view with its data view model. It takes its
 * title from the RFStrings resources and returns a fixed English description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class ProfitAndLossBudgetWorkspaceViewModel : ReportWorkspaceViewModelBase<ProfitAndLossBudgetView, ProfitAndLossBudgetDataViewModel>
    {
        /// <summary>
        /// This is the only constructor, so callers must supply the context and parameters, which
        /// go to the base with a null third argument.
        /// </summary>
        public ProfitAndLossBudgetWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name
        {
            get
            {
                return RFStrings.Title_ProfitAndLoss_Budget_Analysis;
            }
        }

        public override string Description
        {
            get
            {               
                // Fixed text that, unlike the title, is not read from resources.
                return "Compares your actual P&L for the selected period with a simulation of what your P&L would have looked like if you had met your budgeted activity during the same period.";
            }
        }
    }
}
