/*
 * Pairs PayrollCategorySummaryView with PayrollCategorySummaryDataViewModel through the generic
 * report base. It fixes the name and description as literals and sets ExcelDetailIndent during
 * construction.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class PayrollCategorySummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<PayrollCategorySummaryView, PayrollCategorySummaryDataViewModel>
    {
        /// <summary>
        /// This is the only constructor, so a context and data parameters are required.
        /// </summary>
        public PayrollCategorySummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {
            // The constructor body runs after the base constructor finishes, so this value of 1
            // replaces any value assigned during base construction.
            ExcelDetailIndent = 1;
        }

        public override string Name => "Payroll Summary";

        public override string Description => "Total of wages, taxes, deductions, entitlements and employer expenses for the selected period.";
    }
}
