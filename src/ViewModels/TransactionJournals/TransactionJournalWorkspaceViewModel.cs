/*
 * Drives the transaction journal report, whose title and description depend on which source
 * journal is being shown. The journal comes from the data view model's filter when set, otherwise
 * from a SOURCEJOURNAL entry read once from the constructor parameters. Name and Description map
 * that number through SourceJournalType on every read, and Bind refreshes the owning window's
 * ribbon title with CustomName after the base binding.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TransactionJournals;
using System;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TransactionJournals
{
    public class TransactionJournalWorkspaceViewModel :
              ReportWorkspaceViewModelBase<TransactionJournalView, TransactionJournalDataViewModel>
    {
        /// <summary>
        /// Fallback journal number from the SOURCEJOURNAL parameter; stays 0 when the parameter is
        /// absent or the parameterless constructor is used.
        /// </summary>
        private int source;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionJournalWorkspaceViewModel"/> class.
        /// </summary>
        public TransactionJournalWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionJournalWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public TransactionJournalWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // The null check covers the parameterless constructor, which passes null parameters.
            // The value is converted with ToString and parsed, so a non-numeric entry makes
            // Int32.Parse throw and construction fails.
            if (dataParameters != null && dataParameters.ContainsKey("SOURCEJOURNAL"))
                source = Int32.Parse(dataParameters["SOURCEJOURNAL"].ToString());

            this.ExcelDetailIndent = 2;
        }

        private string GetReportName()
        {
            // The filter's SourceJournal wins when it has a value; the constructor value applies
            // only when it is null. For example, a filter holding the Sales value names the report
            // Sales & Receivables Journal whatever SOURCEJOURNAL held.
            var journal = DataViewModel.FilterProperties.SourceJournal ?? source;
            switch ((SourceJournalType)journal)
            {
                case SourceJournalType.General:

                    return "General Journal";
                case SourceJournalType.Sales:

                    return "Sales & Receivables Journal";
                case SourceJournalType.Purchases:

                    return "Purchases & Payables Journal";
                case SourceJournalType.CashDisbursements:

                    return "Cash Disbursements Journal";
                case SourceJournalType.CashReceipts:

                    return "Cash Receipts Journal";
                case SourceJournalType.Inventory:

                    return "Inventory Journal";
                case SourceJournalType.AllJournals:

                    return "All Journals";
                // Numbers with no matching case give an empty name.
                default:
                    return string.Empty;
            }
        }

        private string GetReportDescription()
        {
            // Resolves the journal the same way as the name, so both describe the same journal.
            var journal = DataViewModel.FilterProperties.SourceJournal ?? source;
            switch ((SourceJournalType)journal)
            {
                case SourceJournalType.General:

                    return "Displays the transactions assigned to the General journal within a date range.";
                case SourceJournalType.Sales:

                    return "Displays the transactions assigned to the Sales and Receivables journal within a date range.";
                case SourceJournalType.Purchases:

                    return "Displays the transactions assigned to the Purchases and Payables journal within a date range.";
                case SourceJournalType.CashDisbursements:

                    return "Displays the transactions assigned to the Cash Disbursements journal within a date range.";
                case SourceJournalType.CashReceipts:

                    return "Displays the transactions assigned to the Cash Receipts journal within a date range.";
                case SourceJournalType.Inventory:

                    return "Displays the transactions assigned to the Inventory journal within a date range.";
                // Any journal value without a case here, including AllJournals, yields an empty
                // description.
                default:
                    return string.Empty;
            }
        }

        private void ResetWindowTitle(string title)
        {
            // Without a ReportView that has an owner window, the title is left alone.
            var view = this.View as ReportView;
            if (view == null || view.OwnerAppWindow == null)
                return;

            view.OwnerAppWindow.SetRibbonTitle(title);
        }

        public override void Bind()
        {
            base.Bind();
            ResetWindowTitle(CustomName);
        }

        public override string Name
        {
            // Computed on each read from the current filter, so the name can change after the
            // filter properties change.
            get { return this.GetReportName(); }
        }

        public override string Description
        {
            get { return this.GetReportDescription(); }
        }

    }
}
