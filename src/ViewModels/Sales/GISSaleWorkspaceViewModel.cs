using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Export of item sales meant to be saved to disk for GIS import.
    /// </summary>
    public class GISSaleWorkspaceViewModel :
              ReportWorkspaceViewModelBase<SaleGISListView, GISSaleDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GISSaleWorkspaceViewModel"/> class.
        /// </summary>
        public GISSaleWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GISSaleWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public GISSaleWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // The Excel header is left out so the saved file holds only data rows for import.
            this.HideExcelHeader = true;
        }

        public override string Name
        {
            get { return "GIS Sales"; }
        }

        public override string Description
        {
            get { return "Provides details of all sales of selected items within a date range. This report is designed to be saved to disk only, for import into a GIS."; }
        }
    }
}
