/*
 * Sets up the transaction journal security audit report on the report workspace base, with a
 * detail indent of two and fixed name and description text from private helpers. After the base
 * binding finishes, Bind pushes CustomName into the ribbon title of the window that owns the view,
 * when there is one.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TransactionJournals;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TransactionJournals
{
    public class TransactionJournalSecurityAuditWorkspaceViewModel :
              ReportWorkspaceViewModelBase<TransactionJournalSecurityAuditView, TransactionJournalSecurityAuditDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionJournalSecurityAuditWorkspaceViewModel"/> class.
        /// </summary>
        public TransactionJournalSecurityAuditWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionJournalSecurityAuditWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public TransactionJournalSecurityAuditWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Set in the full constructor, so the parameterless path, which chains here, gets it
            // too.
            this.ExcelDetailIndent = 2;
        }

        private string GetReportName()
        {
            return "Journal Security Audit";
        }

        private string GetReportDescription()
        {
            return "Provides a listing of all modifications made to the transaction journal.";
        }

        /// <summary>
        /// Only a ReportView exposes OwnerAppWindow, so any other view type, a view not yet set, or
        /// a view without an owner window leaves the title unchanged.
        /// </summary>
        private void ResetWindowTitle(string title)
        {
            var view = this.View as ReportView;
            if (view == null || view.OwnerAppWindow == null)
                return;

            view.OwnerAppWindow.SetRibbonTitle(title);
        }

        public override void Bind()
        {
            // Runs the base binding before touching the title, so the title update happens last in
            // the sequence.
            base.Bind();
            ResetWindowTitle(CustomName);
        }

        public override string Name
        {
            get
            {
                return GetReportName();
            }
        }

        public override string Description
        {
            get
            {
                return GetReportDescription();
            }
        }
    }
}
