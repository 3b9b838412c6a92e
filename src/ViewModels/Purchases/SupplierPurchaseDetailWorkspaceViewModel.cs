/*
 * Pairs the supplier purchase detail list view with its data view model on the common report
 * workspace base and supplies constant name and description strings.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierPurchaseDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierPurchaseDetailListView, SupplierPurchaseDetailDataViewModel>
    {
        /// <summary>
        /// Delegates to the two-argument constructor with both arguments null.
        /// </summary>
        public SupplierPurchaseDetailWorkspaceViewModel():this(null, null)
        {
        }

        /// <summary>
        /// Adds nothing beyond forwarding its arguments to the base.
        /// </summary>
        public SupplierPurchaseDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Purchases [Supplier Detail]";

        public override string Description => "Displays the purchase line items, including quantity purchased, for all purchases from the selected suppliers within a date range.";
    }
}
