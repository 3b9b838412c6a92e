using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Common
{
    /// <summary>
    /// Workspace view model for a Recurring Transaction List report
    /// </summary>
    public class RecurringTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<RecurringTransactionsView, RecurringTransactionsDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecurringTransactionsWorkspaceViewModel" /> class.
        /// </summary>
        public RecurringTransactionsWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecurringTransactionsWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParams">Data Viewmodel Parameters</param>
        public RecurringTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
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
                // This report has a fixed name and does not depend on any report type parameter.
                return "Recurring Transaction List";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // This is the same text as the -1 description in the by-type report, so the two
                // should be changed together.
                return "For all recurring transactions, displays the transaction name, type, frequency, date last posted, date next due, alerts and remaining.";
            }
        }
    }
}
