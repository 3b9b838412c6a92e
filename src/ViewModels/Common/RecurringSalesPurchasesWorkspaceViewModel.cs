using System;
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
    /// Workspace view model for a Recurring Sales or Purchases report
    /// </summary>
    public class RecurringSalesPurchasesWorkspaceViewModel : ReportWorkspaceViewModelBase<RecurringSalesPurchasesView, RecurringSalesPurchasesDataViewModel>
    {
        /// <summary>
        /// Report type
        /// </summary>
        private int type;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecurringSalesPurchasesWorkspaceViewModel" /> class.
        /// </summary>
        public RecurringSalesPurchasesWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecurringSalesPurchasesWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParams">Data Viewmodel Parameters</param>
        public RecurringSalesPurchasesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {
            // The parameterless constructor passes null here, so the lookup is skipped when there
            // is no parameter collection. When the key is absent, type stays 0, which matches no case
            // below and gives an empty name.
            if (dataParams != null && dataParams.ContainsKey("REPORTTYPE"))
            {
                // int.Parse throws if the stored value's text is not a whole number, so the
                // parameter must hold a plain integer.
                this.type = int.Parse(dataParams["REPORTTYPE"].ToString());
            }
        }

        /// <summary>
        /// Get the report name.
        /// </summary>
        /// <returns>String value of the report title.</returns>
        private string GetReportName()
        {
            // A null or zero filter selection falls back to the type given at construction; any
            // other selection overrides it. For example, a filter of 6 shows the purchase title
            // even when the report was opened with type 5.
            int reportType = DataViewModel.FilterPropertyProvider.SelectedTxnType == null || DataViewModel.FilterPropertyProvider.SelectedTxnType == 0 ? this.type : (int)DataViewModel.FilterPropertyProvider.SelectedTxnType;

            switch (reportType)
            {
                // Here -2 covers sales and purchases together. It has a name but no description
                // case, so its description is empty.
                case -2:
                    return "Recurring Sales and Purchase Transactions";
                case 5:
                    return "Recurring Sales Transactions";
                case 6:
                    return "Recurring Purchase Transactions";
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
            // This uses the same fallback as GetReportName, so the name and description always
            // come from the same type.
            int reportType = DataViewModel.FilterPropertyProvider.SelectedTxnType == null || DataViewModel.FilterPropertyProvider.SelectedTxnType == 0 ? this.type : (int)DataViewModel.FilterPropertyProvider.SelectedTxnType;

            switch (reportType)
            {
                case 5:
                    return "Displays the name of the recurring sales transaction, date last posted, frequency, and date next due.";
                case 6:
                    return "Displays the name of the recurring purchase transaction, date last posted, frequency, and date next due.";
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
            // There is no title to set until the view is a ReportView hosted in an owning window,
            // so in that case this returns without doing anything.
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
            // The base bind runs first and the title is set after it, so the window shows
            // CustomName once binding has finished.
            base.Bind();

            this.ResetWindowTitle(this.CustomName);
        }

        /// <summary>
        /// Overridden property to gets the name of this report.
        /// </summary>
        public override string Name
        {
            get
            {
                // The name is worked out on each read, so it changes when the transaction-type
                // filter changes.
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
