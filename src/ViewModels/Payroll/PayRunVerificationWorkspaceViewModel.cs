/*
 * Registers the payroll verification workspace, pairing PayVerificationDataViewModel with
 * PayVerificationView. That view comes from the Views.Payroll.ARLive namespace rather than
 * Views.Payroll.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll.ARLive;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class PayRunVerificationWorkspaceViewModel
        : ReportWorkspaceViewModelBase<PayVerificationView, PayVerificationDataViewModel>
    {
        /// <summary>
        /// Passes null for both the context and the data parameters to the two-argument
        /// constructor.
        /// </summary>
        public PayRunVerificationWorkspaceViewModel()
            : this(null, null)
        {
        }

        public PayRunVerificationWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name => "Payroll Verification";

        /// <summary>
        /// Description returns the same literal as Name.
        /// </summary>
        public override string Description => "Payroll Verification";
    }
}
