/*
 * Pairs EntitlementBalanceSummaryView with EntitlementBalanceSummaryDataViewModel as a report
 * workspace and returns fixed English text for Name and Description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EntitlementBalanceSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<EntitlementBalanceSummaryView, EntitlementBalanceSummaryDataViewModel>
    {
        /// <summary>
        /// There is no parameterless overload. The context and report parameters always come from
        /// the caller and go straight to the base, along with null as its third argument.
        /// </summary>
        public EntitlementBalanceSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection reportParams)
            : base(context, reportParams, null)
        {
        }

        public override string Name => "Entitlement Balance [Summary]";

        public override string Description => "For the selected period, list the total hours and value of accrued entitlements " +
                                              "for each selected employee.";
    }
}
