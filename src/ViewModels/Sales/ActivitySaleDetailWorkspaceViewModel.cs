using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Lists sale-by-sale quantity and amount for selected activities within a date range.
    /// </summary>
    public class ActivitySaleDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<
                         ActivitySaleDetailListView, ActivitySaleDetailDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivitySaleDetailWorkspaceViewModel"/> class.
        /// </summary>
        public ActivitySaleDetailWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivitySaleDetailWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public ActivitySaleDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// The title is fixed and does not change with the activity selection.
        /// </summary>
        public override string Name
        {
            get { return "Sales [Activity Detail]"; }
        }

        public override string Description
        {
            get
            {
                return "Displays the quantity and sale amount on a sale by sale basis for selected activities within a date range.";
            }
        }

    }
}
