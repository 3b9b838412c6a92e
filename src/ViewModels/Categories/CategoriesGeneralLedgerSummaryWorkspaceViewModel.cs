using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;


namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Categories
{
    /// <summary>
    /// Workspace view model for a Categories General Ledger Summary report
    /// </summary>
    public class CategoriesGeneralLedgerSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoriesGeneralLedgerSummaryView, CategoriesGeneralLedgerSummaryDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesGeneralLedgerSummaryWorkspaceViewModel" /> class.
        /// </summary>
        public CategoriesGeneralLedgerSummaryWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesGeneralLedgerSummaryWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParameters">Data Viewmodel Parameters</param>
        public CategoriesGeneralLedgerSummaryWorkspaceViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Overridden property to gets the name of this report.
        /// </summary>
        public override string Name
        {
            get
            {
                // This is a fixed name, and the report takes no type parameter.
                return "Cost Centre General Ledger [Summary]";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // This is the summary form of the ledger: one line for each account instead of one
                // line for each transaction.
                return "For each account, displays the account balance at the beginning of a date range, the total debits and credits within a date range, the net activity, and the balance at the end of a date range for those transactions assigned to the selected cost centre.";
            }
        }

    }
}
