using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;


namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Categories
{
    //// <summary>
    //// Workspace view model for a Categories General Ledger Detail report
    //// </summary>
    public class CategoriesGeneralLedgerDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoriesGeneralLedgerDetailView, CategoriesGeneralLedgerDetailDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesGeneralLedgerDetailWorkspaceViewModel" /> class.
        /// </summary>
        public CategoriesGeneralLedgerDetailWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesGeneralLedgerDetailWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParameters">Data Viewmodel Parameters</param>
        public CategoriesGeneralLedgerDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters, null)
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
                return "Cost Centre General Ledger [Detail]";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // The description covers the opening balance, each transaction, the debit and
                // credit totals, and the closing balance for the chosen cost centre.
                return "Within a date range, for each account, displays the beginning account balance, a line for each transaction, the total debits and credits, and the ending balance for those transactions assigned to the selected cost centre.";
            }
        }
    }
}
