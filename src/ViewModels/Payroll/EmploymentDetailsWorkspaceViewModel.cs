/*
 * Binds EmployeeEmploymentDetailsView to EmploymentDetailsDataViewModel through
 * ReportWorkspaceViewModelBase, so the employment details report can open as a workspace. Name and
 * Description are fixed literals.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EmploymentDetailsWorkspaceViewModel
        : ReportWorkspaceViewModelBase<EmployeeEmploymentDetailsView, EmploymentDetailsDataViewModel>
    {
        /// <summary>
        /// Chains with null for both the context and the parameters. The base then receives three
        /// nulls.
        /// </summary>
        public EmploymentDetailsWorkspaceViewModel()
            : this(null, null)
        {
        }

        public EmploymentDetailsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Employee Employment Details";

        public override string Description => "Provides Employment Details of employees.";
    }
}
