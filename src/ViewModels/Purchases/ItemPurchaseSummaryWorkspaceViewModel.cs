/*
 * Registers the item purchase summary report. The class only binds its list view and data view
 * model types to the common workspace base and returns constant display text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class ItemPurchaseSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemPurchaseSummaryListView, ItemPurchaseSummaryDataViewModel>
    {
        /// <summary>
        /// The parameterless form passes null for both the service context and the data parameters
        /// to the constructor below.
        /// </summary>
        public ItemPurchaseSummaryWorkspaceViewModel():this(null, null)
        {
        }

        public ItemPurchaseSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Purchases [Item Summary]";

        public override string Description => "Displays the total quantity and dollar sales, summarised by supplier, for selected items within a date range.";
    }
}
