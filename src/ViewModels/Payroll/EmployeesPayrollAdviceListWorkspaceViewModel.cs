/*
 * Ties EmployeesPayrollAdviceListView to EmployeesPayrollAdviceDataViewModel as the pay advice
 * report workspace through ReportWorkspaceViewModelBase. It supplies a literal name and
 * description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EmployeesPayrollAdviceListWorkspaceViewModel
        : ReportWorkspaceViewModelBase<EmployeesPayrollAdviceListView, EmployeesPayrollAdviceDataViewModel>
    {
        /// <summary>
        /// Delegates to the two-argument constructor with both arguments null. This lets the type
        /// be created without a context or parameters.
        /// </summary>
        public EmployeesPayrollAdviceListWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Forwards the context and data parameters to the base unchanged, with null as the third
        /// base argument.
        /// </summary>
        public EmployeesPayrollAdviceListWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Payroll Advice";

        public override string Description => "For the selected payroll date range, " +
                                              "provides a pay advice for each employee showing the details for each paycheque.";
    }
}
