/*
 * Wires the single-currency closed invoices customer payment report to its view and data view
 * model through the report workspace base, with a detail indent of one and a fixed name and
 * description; the multicurrency workspace reuses the same data view model and text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    public class CustomerPaymentClosedInvoicesWorkspaceViewModel :
              ReportWorkspaceViewModelBase<CustomerPaymentClosedInvoicesView,
              CustomerPaymentClosedInvoicesDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="CustomerPaymentClosedInvoicesWorkspaceViewModel"/> class.
        /// </summary>
        public CustomerPaymentClosedInvoicesWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the 
        ///  <see cref="CustomerPaymentClosedInvoicesWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public CustomerPaymentClosedInvoicesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Both constructors reach this assignment, since the parameterless one chains here
            // with null context and parameters.
            this.ExcelDetailIndent = 1;
        }

        /// <summary>
        /// Shared with the multicurrency workspace, so Name alone does not distinguish them.
        /// </summary>
        public override string Name
        {
            get { return "Customer Payments [Closed Invoices]"; }
        }

        /// <summary>
        /// Same text as the multicurrency workspace's description.
        /// </summary>
        public override string Description
        {
            get { return "Lists closed (fully paid) invoices sorted by customer. Notes the "
                + "amount of the invoice and the elapsed number of days from invoice date until "
                + "final payment."; }
        }
    }
}
