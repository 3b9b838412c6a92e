/*
 * Report workspace that pairs the cash-basis P&L view with its data view model. It supplies only a
 * fixed English name and description, and inherits everything else from
 * ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.SBE;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts.SBE;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts.SBE
{
    public class ProfitAndLossCashWorkspaceViewModel : ReportWorkspaceViewModelBase<ProfitAndLossCashView, ProfitAndLossCashDataViewModel>
    {
        /// <summary>
        /// The parameterless form forwards a null context and null parameters to the main
        /// constructor.
        /// </summary>
        public ProfitAndLossCashWorkspaceViewModel() : this(null, null)
        {
        }
        /// <summary>
        /// Passes null as the base constructor's third argument.
        /// </summary>
        public ProfitAndLossCashWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name
        {
            get
            {
                return "Profit & Loss [Cash]";
            }
        }

        public override string Description
        {
            get
            {
                return "Using the cash accounting method calculates income, cost of sales, expense, other income and other expenses values for the selected period.";
            }
        }
    }
}
