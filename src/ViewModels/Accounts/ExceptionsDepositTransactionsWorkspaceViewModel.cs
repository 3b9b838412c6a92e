/*
 * Report workspace view model that pairs ExceptionsDepositTransactionsView with its data view
 * model. It only supplies a fixed Name and Description and otherwise relies entirely on the base
 * class.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class ExceptionsDepositTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsDepositTransactionsView, ExceptionsDepositTransactionsDataViewModel>
    {
        /// <summary>
        /// The parameterless form passes null for both context and data parameters; the
        /// two-argument form forwards its arguments unchanged.
        /// </summary>
        public ExceptionsDepositTransactionsWorkspaceViewModel()
            : this(null, null)
        { }

        public ExceptionsDepositTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        /// <summary>
        /// Returned on every get, so the title does not depend on any data view model state.
        /// </summary>
        public override string Name
        {
            get { return "Deposit Transactions [Orders]"; }
        }

        public override string Description
        {
            get { return "Displays deposit payments for orders dated between user selected dates."; }
        }
    }
}
