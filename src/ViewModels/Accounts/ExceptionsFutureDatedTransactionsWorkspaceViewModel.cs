/*
 * Report workspace view model that pairs ExceptionsFutureDatedTransactionsView with its data view
 * model. Apart from a constant Name and Description, it adds nothing to the base class.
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

    public class ExceptionsFutureDatedTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsFutureDatedTransactionsView, ExceptionsFutureDatedTransactionsDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null data parameters.
        /// </summary>
        public ExceptionsFutureDatedTransactionsWorkspaceViewModel()
            : this(null, null)
        { }

        public ExceptionsFutureDatedTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            get { return "Future Dated Transactions"; }
        }

        /// <summary>
        /// A constant string that does not change with the As Of date actually selected.
        /// </summary>
        public override string Description
        {
            get { return "Displays all transactions dated after selected As Of report date."; }
        }
    }
}
