using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Views;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Views.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Common
{
    /// <summary>
    /// Workspace view model for a To Do List Recurring Sales or Purchases report
    /// </summary>
    public class ToDoListRecurringSalesPurchasesWorkspaceViewModel : ReportWorkspaceViewModelBase<ToDoListRecurringSalesPurchasesView, ToDoListRecurringSalesPurchasesDataViewModel>
    {
        /// <summary>
        /// Report type
        /// </summary>
        private int type;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToDoListRecurringSalesPurchasesWorkspaceViewModel" /> class.
        /// </summary>
        public ToDoListRecurringSalesPurchasesWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Not available columns for Sales recurring transactions in To Do List
        /// </summary>
        private string[] NOT_AVAILABLE_COLUMNS_FOR_SALES = { "SupplierName" };

        /// <summary>
        /// Not available columns for Purchase recurring transactions in To Do List
        /// </summary>
        private string[] NOT_AVAILABLE_COLUMNS_FOR_PURCHASES = { "CustomerName" };

        /// <summary>
        /// Initializes a new instance of the <see cref="ToDoListRecurringSalesPurchasesWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParams">Data Viewmodel Parameters</param>
        public ToDoListRecurringSalesPurchasesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {
            // The type is read once here and the filter never changes it. The parameterless
            // constructor passes null, so a null collection is skipped.
            if (dataParams != null && dataParams.ContainsKey("REPORTTYPE"))
            {
                // The numbering here is not the same as in the other recurring reports: 1 means
                // sales and 2 means purchases.
                this.type = int.Parse(dataParams["REPORTTYPE"].ToString());
            }
        }

        /// <summary>
        /// Get the report name.
        /// </summary>
        /// <returns>String value of the report title.</returns>
        private string GetReportName()
        {
            // Any type other than 1 or 2 gives an empty name.
            switch (this.type)
            {
                case 1:
                    return "To Do List - Recurring Sales";
                case 2:
                    return "To Do List - Recurring Purchases";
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
            switch (this.type)
            {
                case 1:
                    return "Displays the list of recurring sales entries from the To Do List Window.";
                case 2:
                    return "Displays the list of recurring purchase entries from the To Do List Window.";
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
            // The window title is set only when the view is a ReportView inside an owner window.
            ReportView reportView = base.View as ReportView;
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

            // The title is set after base.Bind has run.
            this.ResetWindowTitle(this.CustomName);
        }

        /// <summary>
        /// Gets the view
        /// </summary>
        public override IRFView View
        {
            get
            {
                // Columns are removed each time this getter runs. Once a column is gone, the query
                // finds no match, so later reads remove nothing more.
                if (base.View is ReportView)
                {
                    ReportView reportView = (ReportView)base.View;

                    // A sales report drops the supplier column, and a purchases report drops the
                    // customer column. Columns are matched by SortMemberPath.
                    if (this.type == 1)
                    {
                        // ToList copies the matches first, so removing columns inside the loop
                        // does not change the sequence being looped over.
                        List<ReportColumn> removeCols = reportView.Columns.Where(c => NOT_AVAILABLE_COLUMNS_FOR_SALES.Contains(c.SortMemberPath)).ToList();
                        if (removeCols != null)
                        {
                            foreach (var col in removeCols)
                            {
                                reportView.Columns.Remove(col);
                            }
                        }
                    }
                    else if (this.type == 2)
                    {
                        // This is the same as the sales branch, but it uses the purchase column
                        // list.
                        List<ReportColumn> removeCols = reportView.Columns.Where(c => NOT_AVAILABLE_COLUMNS_FOR_PURCHASES.Contains(c.SortMemberPath)).ToList();
                        if (removeCols != null)
                        {
                            foreach (var col in removeCols)
                            {
                                reportView.Columns.Remove(col);
                            }
                        }
                    }
                }

                // When the type is neither 1 nor 2, every column is kept.
                return base.View;
            }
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
