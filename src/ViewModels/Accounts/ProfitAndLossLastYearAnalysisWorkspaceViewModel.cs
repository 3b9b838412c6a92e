/*
 * Report workspace that pairs the last-year P&L analysis view with its data view model. It
 * supplies only a fixed English name and description, leaving data loading and binding to
 * ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class ProfitAndLossLastYearAnalysisWorkspaceViewModel : ReportWorkspaceViewModelBase<ProfitAndLossLastYearAnalysisView, ProfitAndLossLastYearAnalysisDataViewModel>
    {
        /// <summary>
        /// The parameterless form forwards a null context and null parameters to the main
        /// constructor.
        /// </summary>
        public ProfitAndLossLastYearAnalysisWorkspaceViewModel() : this(null, null)
        {
        }
        /// <summary>
        /// Passes null as the base constructor's third argument.
        /// </summary>
        public ProfitAndLossLastYearAnalysisWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name
        {
            get
            {
                return "Profit & Loss [Last Year Analysis]";
            }
        }

        public override string Description
        {
            get
            {
                return "Analyses your P&L for the selected period in the current financial year against your P&L for the same period last year.";
            }
        }
    }
}
