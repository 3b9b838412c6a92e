/*
 * Registers the supplier ledger report by tying its view to its data view model on the shared
 * workspace base, with constant display text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierLedgerWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierLedgerView, SupplierLedgerDataViewModel>
    {
        /// <summary>
        /// Delegates to the two-argument constructor with a null context and null parameters.
        /// </summary>
        public SupplierLedgerWorkspaceViewModel():this(null, null)
        {
        }

        public SupplierLedgerWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        /// <summary>
        /// Fixed name that is not localised.
        /// </summary>
        public override string Name => "Supplier Ledger";

        public override string Description => "This report displays all transactions including bills, payments and debits for selected suppliers within a date range.";
    }
}
