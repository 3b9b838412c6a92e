/*
 * Report workspace for the undeposited funds account. It pairs UndepositedFundsView with
 * UndepositedFundsDataViewModel and supplies a fixed name and description. Everything else is
 * inherited from ReportWorkspaceViewModelBase.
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
    public class UndepositedFundsWorkspaceViewModel : ReportWorkspaceViewModelBase<UndepositedFundsView, UndepositedFundsDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public UndepositedFundsWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public UndepositedFundsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // A string literal, not read from the resource strings.
            get { return "Undeposited Funds"; }
        }

        public override string Description
        {
            get { return "Displays all the transactions posted to the Undeposited Funds account, selected date, payment type and ID No."; }
        }
    }
}
