/*
 * Defines the summary payroll register workspace, which pairs EmployeesRegisterSummaryView with
 * EmployeeRegisterSummaryDataViewModel through ReportWorkspaceViewModelBase. The report's name and
 * description are plain string literals.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EmployeeRegisterSummaryWorkspaceViewModel
        : ReportWorkspaceViewModelBase<EmployeesRegisterSummaryView, EmployeeRegisterSummaryDataViewModel>
    {
        /// <summary>
        /// There is no parameterless constructor, so callers must always supply a context and data
        /// parameters. The base constructor receives both, plus null as its third argument.
        /// </summary>
        public EmployeeRegisterSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {
        }

        public override string Name => "Payroll Register [Summary]";

        public override string Description => "For the selected accounting period, list the total wages, " +
                                              "taxes, deductions, entitlements, and employer expenses for each selected employee.";
    }
}
