/*
 * Report workspace view model for the inventory value reconciliation exceptions report, pairing
 * its view with its data view model. It only sets a fixed Name and Description.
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

    public class ExceptionsInventoryValueReconciliationWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsInventoryValueReconciliationView, ExceptionsInventoryValueReconciliationDataViewModel>
    {
        /// <summary>
        /// Supplies null for both constructor arguments through the two-argument overload.
        /// </summary>
        public ExceptionsInventoryValueReconciliationWorkspaceViewModel()
            : this(null, null)
        { }

        /// <summary>
        /// The parameter is named dataParams here, but it is forwarded to the base exactly as in
        /// the sibling view models.
        /// </summary>
        public ExceptionsInventoryValueReconciliationWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        { }

        public override string Name
        {
            get { return "Inventory Value Reconciliation Exceptions"; }
        }

        public override string Description
        {
            get { return "Displays the value of an inventory item, the balance of its inventory asset account and any transactions which may have caused the imbalance"; }
        }
    }
}
