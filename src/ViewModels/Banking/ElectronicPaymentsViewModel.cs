/*
 * Report workspace for the electronic payments register. It pairs ElectronicPaymentsView with
 * ElectronicPaymentsDataViewModel and adds only a fixed name and description. All other behaviour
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
    /// <summary>
    /// Unlike most report workspaces here, the class name has no Workspace part, though it derives
    /// from the same base.
    /// </summary>
    public class ElectronicPaymentsViewModel : ReportWorkspaceViewModelBase<ElectronicPaymentsView, ElectronicPaymentsDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public ElectronicPaymentsViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public ElectronicPaymentsViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            get { return "Electronic Payments Register"; }
        }

        public override string Description
        {
            get { return "Display transactions paid electronically into cheque/credit card accounts via the linked Electronic Payments account, through the Prepare Electronic Payment function for the selected date range."; }
        }
    }
}
