using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Customer ledger listing invoices, payments and credits for the selected customers within a
    /// date range.
    /// </summary>
    public class CustomerLedgerWorkspaceViewModel :
              ReportWorkspaceViewModelBase<CustomerLedgerView, CustomerLedgerDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerLedgerWorkspaceViewModel"/> class.
        /// </summary>
        public CustomerLedgerWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerLedgerWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public CustomerLedgerWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// The title and description are fixed literals, not localised.
        /// </summary>
        public override string Name
        {
            get { return "Customer Ledger"; }
        }

        public override string Description
        {
            get { return "This report displays all transactions including invoices, payments and credits for selected customers within a date range."; }
        }
    }
}
