/*
 * Sets up the detailed payroll activity workspace by closing ReportWorkspaceViewModelBase over
 * EmployeesActivityDetailView and EmployeesActivityDetailDataViewModel. Its name and description
 * are constant literals.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EmployeesActivityDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<EmployeesActivityDetailView, EmployeesActivityDetailDataViewModel>
    {
        /// <summary>
        /// Chains to the full constructor with a null context and null data parameters, so
        /// construction has no dependencies.
        /// </summary>
        public EmployeesActivityDetailWorkspaceViewModel()
            : this(null, null)
        {
        }

        public EmployeesActivityDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Payroll Activity [Detail]";

        /// <summary>
        /// The two literals are joined into one sentence. The trailing space in the first piece is
        /// what separates "deductions," from "entitlements".
        /// </summary>
        public override string Description => "For the selected date range, lists the detail of the wages, taxes, deductions, " +
                                                "entitlements, and employer expenses for each selected employee.";
    }
}
