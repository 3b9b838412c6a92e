/*
 * Report workspace for the statement of cash flow. It pairs StatementOfCashFlowView with
 * StatementOfCashFlowDataViewModel and supplies a fixed name and description. All other behaviour
 * is inherited from ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Banking;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.UI.Framework.HuxleyDispatcher;
using VALNEVIK.Huxley.RF.API.ApplicationServices;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Banking
{
    public class StatementOfCashFlowWorkspaceViewModel : ReportWorkspaceViewModelBase<StatementOfCashFlowView, StatementOfCashFlowDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public StatementOfCashFlowWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public StatementOfCashFlowWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // A string literal, not read from the resource strings.
            get { return "Statement of Cash Flow"; }
        }

        public override string Description
        {
            get { return "The Statement of Cash Flow reports the changes in cash and cash equivalents during a period."; }
        }
    }
}
