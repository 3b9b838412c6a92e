/*
 * Defines the unprocessed timesheet report workspace by pairing PayrollTimesheetUnprocessedView
 * with its data view model. The name and description are resolved from resource keys through
 * RFLocalisationUtil.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class PayrollTimesheetUnprocessedWorkspaceViewModel
        : ReportWorkspaceViewModelBase<PayrollTimesheetUnprocessedView, PayrollTimesheetUnprocessedDataViewModel>
    {
        /// <summary>
        /// Chains with a null context and null data parameters, so the base constructor receives
        /// three nulls.
        /// </summary>
        public PayrollTimesheetUnprocessedWorkspaceViewModel()
            : this(null, null)
        {
        }

        public PayrollTimesheetUnprocessedWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Each read calls ToRFLocalisedString afresh. The _Title and _Desc keys share the
        /// Report_Payroll_Timesheet_Unprocessed prefix.
        /// </summary>
        public override string Name => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_Timesheet_Unprocessed_Title");

        public override string Description => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_Timesheet_Unprocessed_Desc");
    }
}
