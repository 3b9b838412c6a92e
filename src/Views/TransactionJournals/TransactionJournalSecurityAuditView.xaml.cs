/*
 * Drives the security-audit journal report: it fills the header date range from the session dates,
 * decides which cells may be drilled into, and opens a business event when a drillable cell is
 * chosen. IsCellDrilldownEnable and OnReportDrilldown apply the same rule to each column: a cell
 * counts only when its value is non-empty, non-null or, for UserId, non-zero. Because of this the
 * two switches must list the same columns with the same tests. Every successful drilldown ends at
 * the record's BusinessEventId, whichever column was clicked.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.API.RemoteCalls.Cache;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.RemoteCalls;
using VALNEVIK.Huxley.RF.Resources.Resx;
using VALNEVIK.Huxley.RF.Core.Presentation.Rules;
using VALNEVIK.Huxley.RF.Core.Presentation.Extensions;

namespace VALNEVIK.Huxley.RF.Reports.Views.TransactionJournals
{
    /// <summary>
    /// Interaction logic for TransactionJournalSecurityAuditView.xaml
    /// </summary>
    public partial class TransactionJournalSecurityAuditView : ReportView
    {
        private TransactionJournalSecurityAuditDataViewModel RptDataViewModel
        {
            get
            {
                return this.DataViewModel as TransactionJournalSecurityAuditDataViewModel;
            }
        }

        public TransactionJournalSecurityAuditView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the header only when a data view model is set. It expects that model to be a
        /// TransactionJournalSecurityAuditDataViewModel, since the cast result is read without a
        /// check.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null) {
                this.ReportDateRangeField.Visibility = Visibility.Visible;
                TransactionJournalSecurityAuditDataViewModel vm = (this.DataViewModel as TransactionJournalSecurityAuditDataViewModel);
                // A missing session date becomes empty text, so a set start with no end gives the
                // start date followed by " To " and nothing after it. Dates use the current
                // culture's short date pattern.
                string startDate = vm.SessionStartDate.HasValue ? vm.SessionStartDate.Value.ToShortDateString() : string.Empty;
                string endDate = vm.SessionEndDate.HasValue ? vm.SessionEndDate.Value.ToShortDateString() : string.Empty;
                this.ReportDateRangeField.Text = string.Format("{0} To {1}", startDate, endDate);
                // The asterisk note is always switched on for this report, whereas
                // TransactionJournalView ties it to the period-13 option.
                this.SetPeriod13AsteriskNote(true);
            }
        }

        /// <summary>
        /// Called when a cell is drilled into. It does nothing unless the lookup succeeds and the
        /// clicked column is one of those listed and holds a value.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string clmName;
            RFTransactionJournalSecurityAuditDataModel inPlaceRecord;

            // Calls the inherited lookup directly rather than going through
            // TransactionJournalHelper.
            if (!this.GetDrilldownCellDetails<RFTransactionJournalSecurityAuditDataModel>(drillDownArgs, out clmName, out inPlaceRecord)) {
                return;
            }

            // Each case only guards against an empty value. A passing case breaks to the shared
            // call below, so the column decides only whether something opens, not what opens.
            switch (clmName)
            {
                case "EventId":
                    if (string.IsNullOrEmpty(inPlaceRecord.EventId))
                    {
                        return;
                    }
                    break;

                case "AccountNumber":
                    if (string.IsNullOrEmpty(inPlaceRecord.AccountNumber))
                    {
                        return;
                    }
                    break;

                case "AccountName":
                    if (string.IsNullOrEmpty(inPlaceRecord.AccountName))
                    {
                        return;
                    }
                    break;

                case "DebitString":
                    if (string.IsNullOrEmpty(inPlaceRecord.DebitString))
                    {
                        return;
                    }
                    break;

                case "CreditString":
                    if (string.IsNullOrEmpty(inPlaceRecord.CreditString))
                    {
                        return;
                    }
                    break;

                case "JobNo":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobNo))
                    {
                        return;
                    }
                    break;

                case "JobName":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobName))
                    {
                        return;
                    }
                    break;

                case "UserId":
                    // UserId counts as absent when it is null or zero; a record with UserId 0
                    // opens nothing.
                    if (inPlaceRecord.UserId == null || inPlaceRecord.UserId == 0)
                    {
                        return;
                    }
                    break;

                // SessionDate is checked for null only, so any set date allows the drilldown.
                case "SessionDate":
                    if (inPlaceRecord.SessionDate == null)
                    {
                        return;
                    }
                    break;

                case "Memo":
                    if (string.IsNullOrEmpty(inPlaceRecord.Memo))
                    {
                        return;
                    }
                    break;

                case "Name":
                    if (string.IsNullOrEmpty(inPlaceRecord.Name))
                    {
                        return;
                    }
                    break;

                case "Payee":
                   if (string.IsNullOrEmpty(inPlaceRecord.Payee))
                   {
                       return;
                   }
                   break;

                // Any unlisted column name, including a null name, ends the drilldown here.
                default:
                    return;

            }
            RFDataViewModelFactory.ShowBusinessEventUIView(inPlaceRecord.BusinessEventId);
       }

        /// <summary>
        /// Decides for each cell whether drilldown is offered, using the same columns and tests as
        /// OnReportDrilldown. A model of another type, or an unlisted column, gets false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFTransactionJournalSecurityAuditDataModel;
            if (model != null) {
                switch (columnName)
                {

                    case "EventId":
                        return !string.IsNullOrEmpty(model.EventId);
                    case "AccountNumber":
                         return !string.IsNullOrEmpty(model.AccountNumber);
                    case "AccountName":
                        return !string.IsNullOrEmpty(model.AccountName);
                    case "DebitString":
                        return !string.IsNullOrEmpty(model.DebitString);
                    case "CreditString":
                        return !string.IsNullOrEmpty(model.CreditString);
                    case "JobNo":
                        return !string.IsNullOrEmpty(model.JobNo);
                    case "JobName":
                         return !string.IsNullOrEmpty(model.JobName);
                    case "UserId":
                        // A null or zero UserId disables the cell, matching the zero check in
                        // OnReportDrilldown.
                        return (model.UserId == null || model.UserId == 0) ? false : true;
                    case "SessionDate":
                        return (model.SessionDate == null) ? false : true;
                    case "Memo":
                        return !string.IsNullOrEmpty(model.Memo);
                    case "Name":
                        return !string.IsNullOrEmpty(model.Name);
                    case "Payee":
                        return !string.IsNullOrEmpty(model.Payee);
                }
            }
            return false;
        }

        private void ReportView_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
