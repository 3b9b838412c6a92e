/*
 * Connects EmployeeSuperannuationAdviceSummaryView to
 * EmployeeSuperannuationAdviceSummaryDataViewModel as a report workspace through the generic base
 * class. It supplies a fixed English name and description for the superannuation advice summary.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class EmployeeSuperannuationAdviceSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<EmployeeSuperannuationAdviceSummaryView, EmployeeSuperannuationAdviceSummaryDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with null for both the context and the data
        /// parameters. As a result, the base constructor receives null in all three of its
        /// arguments.
        /// </summary>
        public EmployeeSuperannuationAdviceSummaryWorkspaceViewModel()
            : this(null, null)
        {
        }


        public EmployeeSuperannuationAdviceSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Employee Superannuation Advice [Summary]";

        public override string Description =>
            "Prints the Employee Superannuation Advice [Summary] report which will list all the amounts accrued on " +
            "behalf of employees by superannuation category.";
    }
}
