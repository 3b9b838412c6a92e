using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Aged receivables with one line per open invoice, under each customer's balance, placed in
    /// the matching ageing column.
    /// </summary>
    public class ReceivablesAgeingDetailWorkspaceViewModel :
              ReportWorkspaceViewModelBase<ReceivablesAgeingDetailView, ReceivablesAgeingDetailDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesAgeingDetailWorkspaceViewModel"/> class.
        /// </summary>
        public ReceivablesAgeingDetailWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesAgeingDetailWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParams">The data params.</param>
        public ReceivablesAgeingDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        /// <summary>
        /// The Detail label in brackets keeps this title apart from the summary ageing report.
        /// </summary>
        public override string Name
        {
            get { return "Aged Receivables [Detail]"; }
        }

        public override string Description
        {
            get { return "For each selected customer, displays the customer's current balance followed by a listing of their "
                    + "open invoices with the amount due in the appropriate ageing column."; }
        }

    }
}
