/*
 * Registers the item purchase detail report by pairing its list view with its data view model on
 * the common report workspace base. It also supplies the fixed name and description shown for the
 * report.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class ItemPurchaseDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemPurchaseDetailListView, ItemPurchaseDetailDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null data parameters.
        /// </summary>
        public ItemPurchaseDetailWorkspaceViewModel():this(null, null)
        {
        }

        public ItemPurchaseDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Purchases [Item Detail]";

        public override string Description => "Displays the quantity and purchase amount on a purchase by purchase basis, for selected items within a date range.";
    }
}
