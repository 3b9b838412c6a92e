/*
 * Report workspace for the balance sheet. It pairs BalanceSheetView with BalanceSheetDataViewModel
 * and supplies a fixed name and description. All loading and binding come from
 * ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.UI.Framework.HuxleyDispatcher;
using VALNEVIK.Huxley.RF.API.ApplicationServices;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class BalanceSheetWorkspaceViewModel : ReportWorkspaceViewModelBase<BalanceSheetView, BalanceSheetDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public BalanceSheetWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public BalanceSheetWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // A string literal, not read from the resource strings.
            get { return "Balance Sheet"; }
        }

        public override string Description
        {
            get { return "Displays the balance of your Asset, Liability and Equity accounts as of the end of the selected period."; }
        }
    }
}
