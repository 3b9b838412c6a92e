/*
 * Defines the payment summaries verification workspace by closing ReportWorkspaceViewModelBase
 * over PaymentSummariesVerificationView and its data view model. Name and Description are
 * literals.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class PaymentSummariesVerificationWorkspaceViewModel
        : ReportWorkspaceViewModelBase<PaymentSummariesVerificationView, PaymentSummariesVerificationDataViewModel>
    {
        /// <summary>
        /// Delegates with null for both the context and the parameters, so the base receives null
        /// in all three arguments.
        /// </summary>
        public PaymentSummariesVerificationWorkspaceViewModel()
            : this(null, null)
        {

        }

        /// <summary>
        /// Forwards both arguments to the base unchanged, adding null as the third argument.
        /// </summary>
        public PaymentSummariesVerificationWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {

        }

        public override string Name => "Payment Summaries Verification";

        public override string Description => "Lists all the amounts that need to be reported on your employees' payment summaries.";
    }
}
