/*
 * Pairs the accrual bill transactions view with its data view model on the common report workspace
 * base and gives the report constant display text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PurchaseBillTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<PurchaseBillTransactionsView, PurchaseBillTransactionsDataViewModel>
    {
        /// <summary>
        /// Delegates to the two-argument constructor with both the context and the data parameters
        /// null.
        /// </summary>
        public PurchaseBillTransactionsWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// No extra setup; all of it is done by the base constructor.
        /// </summary>
        public PurchaseBillTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Bill Transactions [Accrual]";

        public override string Description => "Displays all the transactions that affect the current balance of the purchase (original purchase, payments, discounts, or deposits).";
    }
}
