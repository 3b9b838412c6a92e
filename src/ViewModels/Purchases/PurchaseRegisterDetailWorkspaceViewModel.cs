/*
 * Registers the all-purchases purchase register report, pairing its view and data view model on
 * the shared workspace base. Its name comes from the localisation lookup.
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
    public class PurchaseRegisterDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<PurchaseRegisterDetailView, PurchaseRegisterDetailDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null parameters.
        /// </summary>
        public PurchaseRegisterDetailWorkspaceViewModel() :this(null, null)
        {
        }

        public PurchaseRegisterDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        /// <summary>
        /// No fallback is applied, so Name is exactly what the lookup returns, re-read on each
        /// access.
        /// </summary>
        public override string Name => RFLocalisationUtil.GetRFLocalisedText("Report_Purchase_Register_Title_All_Purchases");

        public override string Description => "Displays all quotes, orders and bills (open, closed, debit) within a selected data range for all or a selected supplier.";
    }
}
