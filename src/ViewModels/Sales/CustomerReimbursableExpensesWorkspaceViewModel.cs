using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Lists the reimbursable expenses entered for the selected customers, with the base export
    /// settings.
    /// </summary>
    public class CustomerReimbursableExpensesWorkspaceViewModel :
              ReportWorkspaceViewModelBase<CustomerReimbursableExpensesView, CustomerReimbursableExpensesDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerReimbursableExpensesWorkspaceViewModel"/> class.
        /// </summary>
        public CustomerReimbursableExpensesWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerReimbursableExpensesWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public CustomerReimbursableExpensesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// The title is fixed and does not depend on how many customers are selected.
        /// </summary>
        public override string Name
        {
            get { return "Customer Reimbursable Expenses"; }
        }

        public override string Description
        {
            get
            {
                return "Displays all the reimbursable expenses that have been entered for the selected customer(s).";
            }
        }

    }
}
