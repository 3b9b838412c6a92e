using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Common
{
    /// <summary>
    /// Workspace view model for a To Do List Recurring Banking report
    /// </summary>
    public class ToDoListRecurringBankingWorkspaceViewModel : ReportWorkspaceViewModelBase<ToDoListRecurringBankingView, ToDoListRecurringBankingDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToDoListRecurringBankingWorkspaceViewModel" /> class.
        /// </summary>
        public ToDoListRecurringBankingWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToDoListRecurringBankingWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParams">Data Viewmodel Parameters</param>
        public ToDoListRecurringBankingWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {
        }

        /// <summary>
        /// Overridden property to gets the name of this report.
        /// </summary>
        public override string Name
        {
            get
            {
                // This is a fixed title, and the description below lists the kinds of transactions
                // it covers.
                return "To Do List - Recurring Transactions";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // The name and description are constants, so this report reads no type parameter.
                return "Displays the list of recurring cheques, deposits and general journal entries from the To Do List Window.";
            }
        }
    }
}
