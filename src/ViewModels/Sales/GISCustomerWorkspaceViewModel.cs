using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Export of sales by customer meant to be saved to disk for GIS import.
    /// </summary>
    public class GISCustomerWorkspaceViewModel :
              ReportWorkspaceViewModelBase<CustomerGISListView, GISCustomerDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GISCustomerWorkspaceViewModel"/> class.
        /// </summary>
        public GISCustomerWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GISCustomerWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public GISCustomerWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // The Excel header is left out so the saved file holds only data rows for import.
            this.HideExcelHeader = true;
        }

        public override string Name
        {
            get { return "GIS Customers"; }
        }

        public override string Description
        {
            get { return "Provides details of all sales to selected customers within a date range. This report is designed to be saved to disk only, for import into a GIS."; }
        }
    }
}
