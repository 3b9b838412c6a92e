/*
 * Report workspace that pairs the year-to-date P&L view with its data view model. It supplies only
 * a fixed English name and description, and inherits everything else from
 * ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class ProfitAndLossYearToDateWorkspaceViewModel : ReportWorkspaceViewModelBase<ProfitAndLossYearToDateView, ProfitAndLossYearToDateDataViewModel>
    {
        /// <summary>
        /// The parameterless form forwards a null context and null parameters to the main
        /// constructor.
        /// </summary>
        public ProfitAndLossYearToDateWorkspaceViewModel() : this(null, null)
        {
        }
        /// <summary>
        /// Passes null as the base constructor's third argument.
        /// </summary>
        public ProfitAndLossYearToDateWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name
        {
            get
            {
                return "Profit & Loss [With Year to Date]";
            }
        }

        public override string Description
        {
            get
            {
                return "Compares the activity of your income, cost of sales, expense, other income, and other expense accounts for the selected period(s) to the year-to-date activity.";
            }
        }
    }
}
