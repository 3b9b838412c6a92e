/*
 * Registers the detailed payroll register as a report workspace. It closes
 * ReportWorkspaceViewModelBase over EmployeesRegisterDetailView and
 * EmployeeRegisterDetailDataViewModel, and overrides Name and Description with fixed English text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EmployeeRegisterDetailWorkspaceViewModel
        : ReportWorkspaceViewModelBase<EmployeesRegisterDetailView, EmployeeRegisterDetailDataViewModel>
    {
        /// <summary>
        /// This is the only constructor, so every instance needs a context and a parameter
        /// collection. Both are passed unchanged to the base constructor, with null as its third
        /// argument.
        /// </summary>
        public EmployeeRegisterDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Payroll Register [Detail]";

        public override string Description => "For the selected accounting period, lists the detail of wages, " +
                                              "taxes, deductions, entitlements, and employer expenses for each selected employee.";
    }
}
