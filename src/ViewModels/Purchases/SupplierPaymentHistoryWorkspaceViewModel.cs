/*
 * Ties the supplier payment history view to its data view model through the common workspace base.
 * The class adds only a constant name and description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierPaymentHistoryWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierPaymentHistoryView, SupplierPaymentHistoryDataViewModel>
    {
        /// <summary>
        /// Passes null for the context and the data parameters to the constructor below.
        /// </summary>
        public SupplierPaymentHistoryWorkspaceViewModel():this(null, null)
        {
        }

        public SupplierPaymentHistoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Supplier Payment History";

        public override string Description => "Displays details of cash disbursements made to suppliers within a date range.";
    }
}
