/*
 * Defines the detailed entitlement balance workspace by closing the generic report base over
 * EntitlementBalanceDetailView and EntitlementBalanceDetailDataViewModel. It uses literal text for
 * the name and description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EntitlementBalanceDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<EntitlementBalanceDetailView, EntitlementBalanceDetailDataViewModel>
    {
        /// <summary>
        /// This is the only constructor. The report parameters are passed to the base exactly as
        /// given, alongside the context and a null third argument, so an instance cannot be created
        /// without arguments.
        /// </summary>
        public EntitlementBalanceDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection reportParams)
            : base(context, reportParams, null)
        {
        }

        public override string Name => "Entitlement Balance [Detail]";

        public override string Description => "For the selected period, employee, and entitlement, list the details by payment date of accrued entitlements " +
                                              "by hours and leave taken with a running balance and value, sorted by employee or entitlement.";
    }
}
