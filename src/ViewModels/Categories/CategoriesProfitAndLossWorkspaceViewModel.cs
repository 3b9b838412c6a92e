using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;


namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Categories
{
    /// <summary>
    /// Workspace view model for a Categories Profit And Loss report
    /// </summary>
    public class CategoriesProfitAndLossWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoriesProfitAndLossView, CategoriesProfitAndLossDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesProfitAndLossWorkspaceViewModel" /> class.
        /// </summary>
        public CategoriesProfitAndLossWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesProfitAndLossWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParameters">Data Viewmodel Parameters</param>
        public CategoriesProfitAndLossWorkspaceViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters)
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
                // This is a fixed name. Like the balance sheet, it sets ExcelDetailIndent to -1.
                return "Cost Centre Profit & Loss Statement";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // The totals cover only transactions assigned to the selected cost centre.
                return "A P&L report totaling only those transactions assigned to the selected cost centre.";
            }
        }
    }
}
