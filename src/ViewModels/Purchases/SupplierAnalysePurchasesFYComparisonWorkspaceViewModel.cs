/*
 * Registers the supplier financial-year comparison purchases report. It pairs its view with its
 * data view model on the shared report workspace base and returns constant display text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierAnalysePurchasesFYComparisonWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierAnalysePurchasesFYComparisonView, SupplierAnalysePurchasesFYComparisonDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null data parameters.
        /// </summary>
        public SupplierAnalysePurchasesFYComparisonWorkspaceViewModel():this(null, null)
        {
        }

        /// <summary>
        /// The context and parameters are handed unchanged to the base constructor.
        /// </summary>
        public SupplierAnalysePurchasesFYComparisonWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Analyse Purchases [Supplier - FY Comparison]";

        public override string Description => "Compares this year's dollar purchases for the selected suppliers to dollar purchases for the same period in the selected year, based on recorded bills, not orders or quotes.";
    }
}
