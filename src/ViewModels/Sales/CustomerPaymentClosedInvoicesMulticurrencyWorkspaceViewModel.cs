/*
 * Provides the multicurrency variant of the closed invoices customer payment report. It pairs the
 * multicurrency view with the same data view model, name and description as the single-currency
 * workspace, so only the view differs; the base handles loading and binding.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    public class CustomerPaymentClosedInvoicesMulticurrencyWorkspaceViewModel :
              ReportWorkspaceViewModelBase<CustomerPaymentClosedInvoicesMulticurrencyView,
              CustomerPaymentClosedInvoicesDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="CustomerPaymentClosedInvoicesMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        public CustomerPaymentClosedInvoicesMulticurrencyWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="CustomerPaymentClosedInvoicesMulticurrencyWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public CustomerPaymentClosedInvoicesMulticurrencyWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Set in the full constructor, so instances built through the parameterless
            // constructor get the same indent, matching the single-currency workspace.
            this.ExcelDetailIndent = 1;
        }

        /// <summary>
        /// Same display name as the single-currency workspace, so the two cannot be told apart by
        /// Name alone.
        /// </summary>
        public override string Name
        {
            get { return "Customer Payments [Closed Invoices]"; }
        }

        public override string Description
        {
            get { return "Lists closed (fully paid) invoices sorted by customer. Notes the "
                + "amount of the invoice and the elapsed number of days from invoice date until "
                + "final payment."; }
        }
    }
}
