using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;


namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Categories
{
    /// <summary>
    /// Workspace view model for a Categories Activity Detail report
    /// </summary>
    public class CategoriesActivityDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoriesActivityDetailView, 
        CategoriesActivityDetailDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesActivityDetailWorkspaceViewModel" /> class.
        /// </summary>
        public CategoriesActivityDetailWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoriesActivityDetailWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParameters">Data Viewmodel Parameters</param>
        public CategoriesActivityDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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
                // This is a fixed name, and it takes no report type parameter.
                return "Cost Centre Activity [Detail]";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // The description says purged transactions are not included in this report.
                return "Display every transaction assigned to a cost centre within the given date range and journal(s) for each selected account. (Note: does not include purged transactions.)";
            }
        }
    }
}
