/*
 * Report workspace that pairs the trial balance view with its data view model. It supplies a fixed
 * English name and description and inherits everything else from ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class TrialBalanceWorkspaceViewModel : ReportWorkspaceViewModelBase<TrialBalanceView, TrialBalanceDataViewModel>
    {
        /// <summary>
        /// The parameterless form forwards a null context and null parameters to the main
        /// constructor.
        /// </summary>
        public TrialBalanceWorkspaceViewModel() : this(null, null)
        {
        }
        /// <summary>
        /// Passes null as the base constructor's third argument.
        /// </summary>
        public TrialBalanceWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name
        {
            get
            {
                return "Trial Balance";
            }
        }

        public override string Description
        {
            get
            {
                return "For each account, displays the total debits and credits for the selected period and the balance at the end of that period.";
            }
        }
    }
}
