/*
 * Defines the summary payroll activity workspace, which pairs EmployeesActivitySummaryView with
 * its data view model through the generic report base. It returns literal English text for Name
 * and Description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EmployeesActivitySummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<EmployeesActivitySummaryView, EmployeesActivitySummaryDataViewModel>
    {
        /// <summary>
        /// Passes null for both the context and the data parameters to the other constructor. That
        /// constructor then forwards them, together with a third null, to the base.
        /// </summary>
        public EmployeesActivitySummaryWorkspaceViewModel()
            : this(null, null)
        {
        }

        public EmployeesActivitySummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Payroll Activity [Summary]";

        public override string Description =>
            "For the selected date range, lists the total wages, taxes, deductions, " +
            "entitlements, and employer expenses for each selected employee.";
    }
}
