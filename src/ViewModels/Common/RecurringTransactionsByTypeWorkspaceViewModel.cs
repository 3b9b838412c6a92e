using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.Reports.Views.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Common
{
    /// <summary>
    /// Workspace view model for a Recurring Transactions by Type report
    /// </summary>
    public class RecurringTransactionsByTypeWorkspaceViewModel : ReportWorkspaceViewModelBase<RecurringTransactionsByTypeView, RecurringTransactionsByTypeDataViewModel>
    {
        /// <summary>
        /// Report type
        /// </summary>
        private int type;
        /// <summary>
        /// Initializes a new instance of the <see cref="RecurringTransactionsByTypeWorkspaceViewModel" /> class.
        /// </summary>
        public RecurringTransactionsByTypeWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecurringTransactionsByTypeWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParams">Data Viewmodel Parameters</param>
        public RecurringTransactionsByTypeWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {
            // The parameterless constructor passes null here, so this lookup skips a null
            // parameter collection. When the key is missing, type stays 0, and the name and
            // description are empty unless the filter picks a type.
            if (dataParams != null && dataParams.ContainsKey("REPORTTYPE"))
            {
                // int.Parse throws if the stored value's text is not a whole number.
                this.type = int.Parse(dataParams["REPORTTYPE"].ToString());
            }
        }

        /// <summary>
        /// Get the report name.
        /// </summary>
        /// <returns>String value of the report title.</returns>
        private string GetReportName()
        {
            // A null or zero filter uses the type given at construction; any other filter value
            // takes priority. Type -1 means all recurring transactions, and 1 to 4 are single
            // types.
            int reportType = DataViewModel.FilterPropertyProvider.SelectedTxnType == null || DataViewModel.FilterPropertyProvider.SelectedTxnType == 0 ? this.type : (int)DataViewModel.FilterPropertyProvider.SelectedTxnType;

            switch (reportType)
            {
                case -1:
                    return "Recurring Transactions";
                case 1:
                    return "Recurring General Journal Entries";
                case 2:
                    return "Recurring Transfer Money";
                case 3:
                    return "Recurring Cheques";
                case 4:
                    return "Recurring Deposits";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Get the report description
        /// </summary>
        /// <returns>String value of description of this report.</returns>
        private string GetReportDescription()
        {
            // This must use the same fallback as GetReportName so that the description matches the
            // title.
            int reportType = DataViewModel.FilterPropertyProvider.SelectedTxnType == null || DataViewModel.FilterPropertyProvider.SelectedTxnType == 0 ? this.type : (int)DataViewModel.FilterPropertyProvider.SelectedTxnType;

            switch (reportType)
            {
                // This text is the same as the description of the Recurring Transaction List
                // report.
                case -1:
                    return "For all recurring transactions, displays the transaction name, type, frequency, date last posted, date next due, alerts and remaining.";
                case 1:
                    return "Displays the name of the recurring transaction, date last posted, frequency, and date next due.";
                case 2:
                    return "Displays the name of the recurring transfer money transaction, date last posted, frequency, and date next due.";
                case 3:
                    return "Displays the name of the recurring cheque transaction, date last posted, frequency, and date next due.";
                case 4:
                    return "Displays the name of the recurring deposit transaction, date last posted, frequency, and date next due.";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Resets the title on the Reports RibbonWindow.
        /// </summary>
        /// <param name="title">Report title</param>
        private void ResetWindowTitle(string title)
        {
            // The title is set only when the view is a ReportView that has an owner window.
            ReportView reportView = this.View as ReportView;
            if (reportView == null || reportView.OwnerAppWindow == null)
            {
                return;
            }

            reportView.OwnerAppWindow.SetRibbonTitle(title);
        }

        /// <summary>
        /// Overridden method to initialise the next upload of data to the View.
        /// </summary>
        /// <remarks>
        /// The test project uses to Bind to start the report without the flow and Loaded event.
        /// </remarks>
        public override void Bind()
        {
            base.Bind();

            // This runs after base.Bind so that the title is set from CustomName once binding is
            // done.
            this.ResetWindowTitle(this.CustomName);
        }

        /// <summary>
        /// Overridden property to gets the name of this report.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.GetReportName();
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                return this.GetReportDescription();
            }
        }
    }
}
