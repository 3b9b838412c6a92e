/*
 * Ties the open item receipts purchase register view to its data view model through the common
 * workspace base and supplies constant name and description text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PurchaseRegisterOpenItemReceiptsWorkspaceViewModel : ReportWorkspaceViewModelBase<PurchaseRegisterOpenItemReceiptsView, PurchaseRegisterOpenItemReceiptsDataViewModel>
    {
        /// <summary>
        /// Passes null for both the context and the data parameters to the main constructor.
        /// </summary>
        public PurchaseRegisterOpenItemReceiptsWorkspaceViewModel():this(null, null)
        {
        }

        /// <summary>
        /// Adds no setup of its own beyond the base constructor.
        /// </summary>
        public PurchaseRegisterOpenItemReceiptsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Purchase Register [Open Item Receipts]";

        public override string Description => "For each open item receipt, displays the ordered, received and unbilled quantity and value of each item within a selected date range, for all or a selected supplier.";
    }
}
