using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Cash payments on invoices and orders within a date range, sorted and totalled by
    /// salesperson.
    /// </summary>
    public class SalesCustomerPaymentWorkspaceViewModel :
              ReportWorkspaceViewModelBase<SalesCustomerPaymentListView, SalesCustomerPaymentDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesCustomerPaymentWorkspaceViewModel"/> class.
        /// </summary>
        public SalesCustomerPaymentWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesCustomerPaymentWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public SalesCustomerPaymentWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// The Salesperson label in brackets keeps this title apart from the closed-invoice payment
        /// reports.
        /// </summary>
        public override string Name
        {
            get { return "Customer Payments [Salesperson]"; }
        }

        public override string Description
        {
            get { return "Provides a listing of cash payments made on invoices and orders within a selected date range, "
                    + "sorted and totaled by the selected salesperson(s)."; }
        }
    }
}
