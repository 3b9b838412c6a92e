using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Aged receivables with one line per customer: the balance followed by its ageing.
    /// </summary>
    public class ReceivablesAgeingSummaryWorkspaceViewModel :
              ReportWorkspaceViewModelBase<ReceivablesAgeingSummaryView, ReceivablesAgeingSummaryDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesAgeingSummaryWorkspaceViewModel"/> class.
        /// </summary>
        public ReceivablesAgeingSummaryWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivablesAgeingSummaryWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParams">The data params.</param>
        public ReceivablesAgeingSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        /// <summary>
        /// The Summary label in brackets keeps this title apart from the detail ageing report.
        /// </summary>
        public override string Name
        {
            get { return "Aged Receivables [Summary]"; }
        }

        public override string Description
        {
            get { return "For each selected customer, displays a single line with the customer's current balance followed "
                    + "by the ageing of that balance."; }
        }
    }
}
