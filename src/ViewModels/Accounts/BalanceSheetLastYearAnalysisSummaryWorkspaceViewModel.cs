/*
 * Report workspace for the balance sheet compared with the same period last year. It pairs
 * BalanceSheetLastYearAnalysisView with the summary data view model and supplies a name and
 * description. Everything else is inherited from ReportWorkspaceViewModelBase.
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
    /// <summary>
    /// The data view model is the Summary type, while the view type has no Summary suffix. There is
    /// no parameterless constructor.
    /// </summary>
    public class BalanceSheetLastYearAnalysisSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<BalanceSheetLastYearAnalysisView, BalanceSheetLastYearAnalysisSummaryDataViewModel>
    {
        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public BalanceSheetLastYearAnalysisSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // Read from the RFStrings resource class rather than written as a literal.
            get { return RFStrings.Title_BalanceSheet_LastYear_Analysis; }
        }

        public override string Description
        {
            get { return "Compares your current balance sheet as of the end of the selected period with your balance sheet as of the same period last year."; }
        }
    }
}
