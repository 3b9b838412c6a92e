/*
 * Pairs the supplier purchases analysis view with its data view model on the common report
 * workspace base and returns constant name and description strings.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierAnalysePurchasesWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierAnalysePurchasesView, SupplierAnalysePurchasesDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null parameters.
        /// </summary>
        public SupplierAnalysePurchasesWorkspaceViewModel():this(null, null)
        {
        }

        /// <summary>
        /// Only forwards its arguments to the base constructor.
        /// </summary>
        public SupplierAnalysePurchasesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Analyse Purchases [Supplier]";

        public override string Description => "Displays dollar purchases and percent of total purchases for selected suppliers within the period range, based on recorded bills, not orders or quotes.";
    }
}
