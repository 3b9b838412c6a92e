/*
 * Ties PayrollDeductionCategoryListView to PayrollDeductionCategoryDataViewModel as a report
 * workspace through ReportWorkspaceViewModelBase, with literal strings for Name and Description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class PayrollDeductionCategoryListWorkspaceViewModel
        : ReportWorkspaceViewModelBase<PayrollDeductionCategoryListView, PayrollDeductionCategoryDataViewModel>
    {
        /// <summary>
        /// Chains with null for both the context and the data parameters, so the base constructor
        /// receives three nulls.
        /// </summary>
        public PayrollDeductionCategoryListWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Forwards the caller's context and parameters unchanged, adding null as the third base
        /// argument.
        /// </summary>
        public PayrollDeductionCategoryListWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Deduction Category List";

        public override string Description => "A listing of all jobs and their balances.";

    }
}
