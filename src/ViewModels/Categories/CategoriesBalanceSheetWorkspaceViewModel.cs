using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Categories
{
    //// <summary>
    //// Workspace view model for a Categories Balance Sheet report
    //// </summary>
    public class CategoriesBalanceSheetWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoriesBalanceSheetView, CategoriesBalanceSheetDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesBalanceSheetWorkspaceViewModel" /> class.
        /// </summary>
        public CategoriesBalanceSheetWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesBalanceSheetWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParameters">Data Viewmodel Parameters</param>
        public CategoriesBalanceSheetWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
            // The number of column, the label should start at -1 index position.
            this.ExcelDetailIndent = -1;
        }

        /// <summary>
        /// Overridden property to gets the name of this report.
        /// </summary>
        public override string Name
        {
            get
            {
                // This is a fixed name, and the constructor sets ExcelDetailIndent to -1 for this
                // report.
                return "Cost Centre Balance Sheet";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // This only covers balance sheet accounts, as of the end of the period, and only
                // for transactions assigned to the selected cost centre.
                return "Displays the balance of your Asset, Liability and Equity accounts as of the end of the selected period for those transactions assigned to the selected cost centre.";
            }
        }
    }
}
