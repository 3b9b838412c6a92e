/*
 * Report workspace for electronic payments that have not been processed. It pairs
 * UnprocessedElectronicPaymentsView with its data view model and supplies a fixed name and
 * description. All other behaviour is inherited from ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.ApplicationServices;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Banking;
using VALNEVIK.Huxley.UI.Framework.HuxleyDispatcher;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Banking
{
    /// <summary>
    /// Like ElectronicPaymentsViewModel, the class name has no Workspace part.
    /// </summary>
    public class UnprocessedElectronicPaymentsViewModel : ReportWorkspaceViewModelBase<UnprocessedElectronicPaymentsView, UnprocessedElectronicPaymentsDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public UnprocessedElectronicPaymentsViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public UnprocessedElectronicPaymentsViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            get { return "Unprocessed Electronic Payments"; }
        }

        public override string Description
        {
            get { return "Displays all the transactions posted to the linked Electronic Payments (Clearing) account that have not been processed electronically."; }
        }
    }
}
