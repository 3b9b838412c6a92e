/*
 * Registers the multi-period variant of the supplier purchase detail report. It has its own view
 * but shares the data view model type used by the single-period supplier detail workspace.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierPurchaseDetailMultiPeriodWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierPurchaseDetailListMultiPeroidView, SupplierPurchaseDetailDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null parameters.
        /// </summary>
        public SupplierPurchaseDetailMultiPeriodWorkspaceViewModel() : this(null, null)
        {
        }

        public SupplierPurchaseDetailMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        /// <summary>
        /// The name and description match the single-period workspace's text.
        /// </summary>
        public override string Name => "Purchases [Supplier Detail]";

        public override string Description => "Displays the purchase line items, including quantity purchased, for all purchases from the selected suppliers within a date range.";
    }
}
