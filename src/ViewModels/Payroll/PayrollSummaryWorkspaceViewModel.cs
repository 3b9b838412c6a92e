/*
 * Binds PayrollSummaryView to PayrollSummaryDataViewModel through ReportWorkspaceViewModelBase and
 * supplies literal English text for the report name and description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class PayrollSummaryWorkspaceViewModel
        :  ReportWorkspaceViewModelBase<PayrollSummaryView, PayrollSummaryDataViewModel>
    {
        /// <summary>
        /// Passes null for both the context and the data parameters to the two-argument
        /// constructor.
        /// </summary>
        public PayrollSummaryWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Forwards both arguments to the base as given, together with null for the third base
        /// argument.
        /// </summary>
        public PayrollSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// This is the same Name literal that PayrollCategorySummaryWorkspaceViewModel returns.
        /// </summary>
        public override string Name => "Payroll Summary";

        public override string Description => "Total of wages, taxes, deductions, entitlements and employer expenses for the selected period.";
    }
}
