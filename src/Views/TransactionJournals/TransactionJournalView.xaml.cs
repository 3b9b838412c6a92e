/*
 * Runs the transaction journal report view. It totals debits and credits for group footers, shows
 * the header date range and period-13 note, toggles the grand footer as the amount columns come
 * and go, and controls drilldown into business events. Footer totals are computed on demand
 * through the Calc events wired in the constructor. Drilldown first passes through
 * TransactionJournalHelper and then a per-column emptiness test. IsCellDrilldownEnable repeats
 * that test for display, so both switches must be edited together.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.App;

namespace VALNEVIK.Huxley.RF.Reports.Views.TransactionJournals
{
    /// <summary>
    /// Interaction logic for TransactionJournalView.xaml
    /// </summary>
    public partial class TransactionJournalView : ReportView
    {
        /// <summary>
        /// Typed view of DataViewModel that is null when the model is of another type.
        /// SetBaseReportFields reads P13Option through it.
        /// </summary>
        private TransactionJournalDataViewModel RptDataViewModel
        {
            get
            {
                return this.DataViewModel as TransactionJournalDataViewModel;
            }
        }

        /// <summary>
        /// The footer handlers are attached after InitializeComponent, because DebitFooter and
        /// CreditFooter are created by it.
        /// </summary>
        public TransactionJournalView()
        {
            this.InitializeComponent();
            this.DebitFooter.Calc += new GroupFooterTextCalcEventHandler(DebitFooter_Calc);
            this.CreditFooter.Calc += new GroupFooterTextCalcEventHandler(CreditFooter_Calc);
        }

        /// <summary>
        /// Sums Debit over every record in each direct subgroup of the footer's group and writes
        /// the total as currency text. Each item of e.Group must be a CollectionViewGroup whose
        /// items are RFTransactionJournalDataModel, or the casts throw InvalidCastException.
        /// </summary>
        private void DebitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // With no group, the output is left as it was.
            if (e.Group == null) return;
            decimal sum = 0;
            foreach (CollectionViewGroup grp in e.Group.Items)
            {
                // Null debits count as zero: two subgroups, one with debits 10 and null and one
                // with 5, give 15.
                sum = sum + grp.Items.Cast<RFTransactionJournalDataModel>().Sum(t => t.Debit.GetValueOrDefault());
            }
            // The "c" format uses the current culture's currency symbol and decimals; for example,
            // 15 becomes $15.00 under en-US.
            e.CalculationOutput = sum.ToString("c");
        }

        /// <summary>
        /// Mirrors DebitFooter_Calc but sums Credit, so any change to the grouping assumptions
        /// belongs in both handlers.
        /// </summary>
        private void CreditFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            decimal sum = 0;
            foreach (CollectionViewGroup grp in e.Group.Items)
            {
                sum = sum + grp.Items.Cast<RFTransactionJournalDataModel>().Sum(t => t.Credit.GetValueOrDefault());
            }
            e.CalculationOutput = sum.ToString("c");
        }

        /// <summary>
        /// Fills the header only when a data view model exists. It expects that model to be a
        /// TransactionJournalDataViewModel, since both vm and RptDataViewModel are dereferenced
        /// without a check.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null) {
                this.ReportDateRangeField.Visibility = Visibility.Visible;
                TransactionJournalDataViewModel vm = (this.DataViewModel as TransactionJournalDataViewModel);
                // An unset StartDate or EndDate becomes empty text, so a range with only an end
                // date reads " To " followed by that date. Dates use the current culture's short
                // pattern.
                string startDate = vm.StartDate.HasValue ? vm.StartDate.Value.ToShortDateString() : string.Empty;
                string endDate = vm.EndDate.HasValue ? vm.EndDate.Value.ToShortDateString() : string.Empty;
                this.ReportDateRangeField.Text = string.Format("{0} To {1}", startDate, endDate);
                // The asterisk note shows for every period-13 option except P13AsNormalPeriod.
                this.SetPeriod13AsteriskNote(RptDataViewModel.P13Option != global::VALNEVIK.Huxley.API.Enums.Period13Options.P13AsNormalPeriod);
            }
        }

        /// <summary>
        /// Hides the grand footer only when both the Credit and Debit columns are Collapsed. A
        /// Hidden column is not Collapsed, so it keeps the footer shown here, whereas OnColumnAdded
        /// counts Hidden as not visible.
        /// </summary>
        public override void OnColumnRemoved()
        {
            // True when both amount columns are collapsed.
            bool bothCollapsed = this.clmCredit.Visibility == Visibility.Collapsed && this.clmDebit.Visibility == Visibility.Collapsed;
            this.SetGroupVisibility(!bothCollapsed, "GrandFooter");
        }

        /// <summary>
        /// Shows the grand footer when at least one amount column is Visible, for example after
        /// Debit is re-added while Credit stays collapsed.
        /// </summary>
        public override void OnColumnAdded()
        {
            bool anyVisible = this.clmCredit.Visibility == Visibility.Visible || this.clmDebit.Visibility == Visibility.Visible;
            this.SetGroupVisibility(anyVisible, "GrandFooter");
        }

        /// <summary>
        /// Opens the business event behind a clicked cell when the click is a data-record drilldown
        /// on a listed column that holds a value.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string clmName;
            RFTransactionJournalDataModel inPlaceRecord;

            // The helper rejects non-record drilldowns before the view's lookup resolves the
            // column name and record.
            if (!TransactionJournalHelper.GetDrilldownCellDetails<RFTransactionJournalDataModel>(this, drillDownArgs, out clmName, out inPlaceRecord)) return;

            // Each case returns when its value is empty. A column that passes breaks to the shared
            // call below, so the column decides only whether something opens.
            switch (clmName)
            {
                case "EventId":
                    if (string.IsNullOrEmpty(inPlaceRecord.EventId)) {
                        return;
                    }
                    break;

                case "AccountNumber":
                    if (string.IsNullOrEmpty(inPlaceRecord.AccountNumber)) {
                        return;
                    }
                    break;

                case "AccountName":
                    if (string.IsNullOrEmpty(inPlaceRecord.AccountName)) {
                        return;
                    }
                    break;

                case "DebitString":
                    if (string.IsNullOrEmpty(inPlaceRecord.DebitString)) {
                        return;
                    }
                    break;

                case "CreditString":
                    if (string.IsNullOrEmpty(inPlaceRecord.CreditString)) {
                        return;
                    }
                    break;

                case "JobNo":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobNo)) {
                        return;
                    }
                    break;

                case "SubJobOf":
                    if (string.IsNullOrEmpty(inPlaceRecord.SubJobOf)) {
                        return;
                    }
                    break;

                case "JobName":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobName)) {
                        return;
                    }
                    break;

                case "JobDescription":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobDescription)) {
                        return;
                    }
                    break;

                case "JobContact":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobContact)) {
                        return;
                    }
                    break;

                case "PercentCompleted":
                    if (string.IsNullOrEmpty(inPlaceRecord.PercentCompleted)) {
                        return;
                    }
                    break;

                // StartDate, FinishDate, SessionDate and ReconciledDate are tested only for null.
                case "StartDate":
                    if (inPlaceRecord.StartDate == null) {
                        return;
                    }
                    break;

                case "FinishDate":
                    if (inPlaceRecord.FinishDate == null) {
                        return;
                    }
                    break;

                case "JobManager":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobManager)) {
                        return;
                    }
                    break;

                case "LinkedCustomer":
                    if (string.IsNullOrEmpty(inPlaceRecord.LinkedCustomer)) {
                        return;
                    }
                    break;

                case "JobStatus":
                    if (string.IsNullOrEmpty(inPlaceRecord.JobStatus)) {
                        return;
                    }
                    break;

                case "Reimbursable":
                    if (string.IsNullOrEmpty(inPlaceRecord.Reimbursable)) {
                        return;
                    }
                    break;

                // A null or 0 UserId means there is no user, so the cell opens nothing.
                case "UserId":
                    if (inPlaceRecord.UserId == null || inPlaceRecord.UserId == 0) {
                        return;
                    }
                    break;

                case "SessionDate":
                    if (inPlaceRecord.SessionDate == null) {
                        return;
                    }
                    break;

                case "ReconciledDate":
                    if (inPlaceRecord.ReconciledDate == null) {
                        return;
                    }
                    break;

                case "Memo":
                    if (string.IsNullOrEmpty(inPlaceRecord.Memo)) {
                        return;
                    }
                    break;

                case "Name":
                    if (string.IsNullOrEmpty(inPlaceRecord.Name)) {
                        return;
                    }
                    break;

                case "Payee":
                   if (string.IsNullOrEmpty(inPlaceRecord.Payee)) {
                        return;
                    }
                    break;

                case "AllocationMemo":
                   if (string.IsNullOrEmpty(inPlaceRecord.AllocationMemo)) {
                       return;
                    }
                  break;

                case "CategoryNumber":
                   if (string.IsNullOrEmpty(inPlaceRecord.CategoryNumber)) {
                       return;
                    }
                    break;

                case "CategoryName":
                   if (string.IsNullOrEmpty(inPlaceRecord.CategoryName)) {
                       return;
                    }
                    break;

                // Unlisted column names, including a null name, end here without opening anything.
                default:
                    return;
            }
            RFDataViewModelFactory.ShowBusinessEventUIView(inPlaceRecord.BusinessEventId);
        }

        /// <summary>
        /// Reports whether a cell offers drilldown, using the same columns and tests as
        /// OnReportDrilldown, so a cell enabled here also passes the column check there.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // A null model or a model of any other type falls through to false.
            var model = dataModel as RFTransactionJournalDataModel;
            if (model != null)
            {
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
                    case "SubJobOf":
                        return !string.IsNullOrEmpty(model.SubJobOf);
                    case "JobName":
                        return !string.IsNullOrEmpty(model.JobName);
                    case "JobDescription":
                        return !string.IsNullOrEmpty(model.JobDescription);
                    case "JobContact":
                        return !string.IsNullOrEmpty(model.JobContact);
                    case "PercentCompleted":
                        return !string.IsNullOrEmpty(model.PercentCompleted);
                    case "StartDate":
                        return (model.StartDate == null) ? false : true;
                    case "FinishDate":
                        return (model.FinishDate == null) ? false : true;
                    case "JobManager":
                        return !string.IsNullOrEmpty(model.JobManager);
                    case "LinkedCustomer":
                        return !string.IsNullOrEmpty(model.LinkedCustomer);
                    case "JobStatus":
                        return !string.IsNullOrEmpty(model.JobStatus);
                    case "Reimbursable":
                        return !string.IsNullOrEmpty(model.Reimbursable);
                    case "UserId":
                        // A null or zero UserId disables the cell, matching OnReportDrilldown.
                        return (model.UserId == null || model.UserId == 0) ? false : true;
                    case "SessionDate":
                        return (model.SessionDate == null) ? false : true;
                    case "ReconciledDate":
                        return (model.ReconciledDate == null) ? false : true;
                    case "Memo":
                        return !string.IsNullOrEmpty(model.Memo);
                    case "Name":
                        return !string.IsNullOrEmpty(model.Name);
                    case "Payee":
                        return !string.IsNullOrEmpty(model.Payee);
                    case "AllocationMemo":
                        return !string.IsNullOrEmpty(model.AllocationMemo);
                    case "CategoryNumber":
                        return !string.IsNullOrEmpty(model.CategoryNumber);
                    case "CategoryName":
                        return !string.IsNullOrEmpty(model.CategoryName);
                }
            }
            return false;
        }
    }
}
