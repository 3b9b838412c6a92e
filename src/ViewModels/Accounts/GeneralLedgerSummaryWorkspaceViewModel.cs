/*
 * Report workspace view model that pairs GeneralLedgerSummaryView with
 * GeneralLedgerSummaryDataViewModel. It only supplies a fixed Name and Description and leaves
 * loading and binding to the base class.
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

    public class GeneralLedgerSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<GeneralLedgerSummaryView, GeneralLedgerSummaryDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with null for both arguments.
        /// </summary>
        public GeneralLedgerSummaryWorkspaceViewModel()
            : this(null, null)
        { }

        public GeneralLedgerSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "General Ledger [Summary]"; }
        }

        public override string Description
        {
            // Returned unchanged on every get; nothing here reads the selected date range.
            get { return "For each account, displays the account balance at the beginning of a date range, the total debits and credits within a date range, the net activity, and the balance at the end of a date range."; }
        }
    }
}
