/*
 * Binds the multicurrency customer sale detail view to the customer sale detail data view model
 * through the report workspace base, adding only a fixed display name and description; loading and
 * binding come from the base.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// The data view model type is the shared customer sale detail one; only the view type marks
    /// this as the multicurrency variant.
    /// </summary>
    public class CustomerSaleDetailMulticurrencyWorkspaceViewModel :
              ReportWorkspaceViewModelBase<CustomerSaleDetailMulticurrencyListView, CustomerSaleDetailDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerSaleDetailMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        public CustomerSaleDetailMulticurrencyWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerSaleDetailMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public CustomerSaleDetailMulticurrencyWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// Name carries no multicurrency marker; the view type is the only distinction in this
        /// class.
        /// </summary>
        public override string Name
        {
            get { return "Sales [Customer Detail]"; }
        }

        public override string Description
        {
            get
            {
                return "Displays the invoice line items, including quantity sold, for all sales to the selected customers within a date range.";
            }
        }
    }
}
