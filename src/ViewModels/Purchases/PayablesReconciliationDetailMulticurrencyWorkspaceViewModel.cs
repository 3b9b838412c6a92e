/*
 * Registers the multicurrency variant of the detailed payables reconciliation report. It has its
 * own view but uses the same data view model type as the non-multicurrency detail workspace.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PayablesReconciliationDetailMulticurrencyWorkspaceViewModel : ReportWorkspaceViewModelBase<PayablesReconciliationDetailMulticurrencyView,PayablesReconciliationDetailDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null parameters.
        /// </summary>
        public PayablesReconciliationDetailMulticurrencyWorkspaceViewModel():this(null, null)
        {
        }

        public PayablesReconciliationDetailMulticurrencyWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) : base(context, dataParams)
        {
        }

        /// <summary>
        /// The name and description match those of the non-multicurrency detail workspace, so they
        /// do not tell the two reports apart.
        /// </summary>
        public override string Name => "Payables Reconciliation [Detail]";

        public override string Description => "List of payables as of a selected date presented in detail (one line per bill) format.";
    }
}
