/*
 * Registers the multi-period supplier purchase summary report with its own view and the same data
 * view model type as the single-period summary workspace.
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
    public class SupplierPurchaseSummaryMultiPeriodWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierPurchaseSummaryListMultiPeroidView, SupplierPurchaseSummaryDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null parameters.
        /// </summary>
        public SupplierPurchaseSummaryMultiPeriodWorkspaceViewModel() : this(null, null)
        {
        }

        public SupplierPurchaseSummaryMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Purchases [Supplier Summary]";

        /// <summary>
        /// The description is read from the localisation lookup on every access, with no fallback;
        /// the name stays a constant.
        /// </summary>
        public override string Description => RFLocalisationUtil.GetRFLocalisedText("Report_SupplierPurchaseSummary_Description");
    }
}
