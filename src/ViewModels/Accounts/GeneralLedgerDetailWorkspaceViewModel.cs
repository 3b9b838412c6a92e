/*
 * Report workspace view model that pairs GeneralLedgerDetailView with
 * GeneralLedgerDetailDataViewModel. It only supplies a fixed Name and Description and leaves
 * everything else to the base class.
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

    public class GeneralLedgerDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<GeneralLedgerDetailView, GeneralLedgerDetailDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with null for both arguments.
        /// </summary>
        public GeneralLedgerDetailWorkspaceViewModel()
            : this(null, null)
        { }

        public GeneralLedgerDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "General Ledger [Detail]"; }
        }

        public override string Description
        {
            // Constant text that does not change with the selected date range.
            get { return "Within a date range, for each account, displays the beginning account balance, a line for each transaction, the total debits and credits, and the ending balance.";}
        }
    }
}
