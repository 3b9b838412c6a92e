/*
 * Binds the supplier purchase summary list view to its data view model on the shared workspace
 * base, with a constant name and a localised description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierPurchaseSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierPurchaseSummaryListView, SupplierPurchaseSummaryDataViewModel>
    {
        /// <summary>
        /// Passes null for both the context and the data parameters to the constructor below.
        /// </summary>
        public SupplierPurchaseSummaryWorkspaceViewModel():this(null, null)
        {
        }

        public SupplierPurchaseSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Purchases [Supplier Summary]";

        /// <summary>
        /// The lookup result is returned as is, with no fallback text if it is empty.
        /// </summary>
        public override string Description => RFLocalisationUtil.GetRFLocalisedText("Report_SupplierPurchaseSummary_Description");
    }
}
