/*
 * Code-behind for a category transactions report view that computes debit and credit totals for
 * grouped footers and routes cell drilldowns to a business-event view. The constructor attaches
 * four footer calculators. Two of them total a group's own data rows, and the other two total a
 * group whose items are nested groups. Every calculator ends by toggling its footer's visual
 * parent through SetGroupVisibility, so that, depending on whether the filter is consolidated,
 * only one of the two footer levels is visible. IsCellDrilldownEnable and OnReportDrilldown share
 * a column-by-column check on whether the clicked cell holds a value, and the header's date range
 * and period 13 note are filled from the typed DataViewModel.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for CategoryTransactionsView.xaml
    /// </summary>
    public partial class CategoryTransactionsView : ReportView
    {
        public CategoryTransactionsView()
        {
            // The footer fields used below are created by InitializeComponent, so the handlers can
            // only be attached after this call.
            InitializeComponent();

            totalDebitFooter.Calc += OnSumTotalDebit;
            totalCreditFooter.Calc += OnSumTotalCredit;

            GT_Footer_Debit.Calc += GT_Footer_Debit_Calc;
            GT_Footer_Credit.Calc += GT_Footer_Credit_Calc;
        }
        /// <summary>
        /// Totals debit for a group whose items are themselves CollectionViewGroups, adding up the
        /// rows of every subgroup; null debits count as 0, so subgroups holding {10, null} and {5}
        /// give 15. The result is formatted with the current culture's "c" currency format, and the
        /// footer is treated as the outer level (subGroup false).
        /// </summary>
        void GT_Footer_Debit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {

            // With no group, the output is left as it was and the footer's visibility is not
            // changed.
            if (e.Group == null)
                return;

            decimal sum = 0;
            // The foreach casts each item to CollectionViewGroup, so this handler depends on being
            // attached at a level whose items are nested groups rather than data rows.
            foreach (CollectionViewGroup cvg in e.Group.Items)
            {
                sum += cvg.Items.Cast<RFCategoryTransactionsDataModel>().Sum((RFCategoryTransactionsDataModel t) => t.Debit.GetValueOrDefault(0));
            }
            e.CalculationOutput = sum.ToString("c");
            SetGroupVisibility(e, false);
        }
        /// <summary>
        /// Credit counterpart of GT_Footer_Debit_Calc: it sums Credit over the rows of every
        /// subgroup, treating null as 0, and marks the footer as outer level.
        /// </summary>
        void GT_Footer_Credit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;
            decimal sum = 0;
            foreach (CollectionViewGroup cvg in e.Group.Items)
            {
                sum += cvg.Items.Cast<RFCategoryTransactionsDataModel>().Sum((RFCategoryTransactionsDataModel t) => t.Credit.GetValueOrDefault(0));
            }
            e.CalculationOutput = sum.ToString("c");
            SetGroupVisibility(e, false);
        }
        /// <summary>
        /// Totals debit over one group's data rows, treating null as 0. Unlike the outer-level
        /// handlers, a null group still produces output, which is a zero total. The text comes from
        /// CurrencyConverter rather than the "c" format string, and the footer is treated as the
        /// inner level (subGroup true).
        /// </summary>
        void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totalDebit = null;

            if (e.Group != null)
                totalDebit = e.Group.Items.Cast<RFCategoryTransactionsDataModel>().Sum((RFCategoryTransactionsDataModel a) => a.Debit.GetValueOrDefault(0));

            // When no group was present, totalDebit is still null here and 0 is converted instead.
            e.CalculationOutput = CurrencyConverter.Convert(totalDebit != null ? totalDebit.Value : 0);
            SetGroupVisibility(e, true);
        }

        /// <summary>
        /// Credit counterpart of OnSumTotalDebit: it sums Credit over the group's rows, treating
        /// null as 0, and writes a converted zero when there is no group.
        /// </summary>
        void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totalCredit = null;

            if (e.Group != null)
                totalCredit = e.Group.Items.Cast<RFCategoryTransactionsDataModel>().Sum((RFCategoryTransactionsDataModel a) => a.Credit.GetValueOrDefault(0));

            e.CalculationOutput = CurrencyConverter.Convert(totalCredit != null ? totalCredit.Value : 0);
            SetGroupVisibility(e, true);
        }

        /// <summary>
        /// Shows or hides the visual parent of the footer that raised the event. When the filter is
        /// consolidated, inner footers are Hidden and outer footers are Visible; otherwise it is
        /// the reverse. Hidden, unlike Collapsed, keeps the parent's layout space, so rows do not
        /// shift when a footer disappears.
        /// </summary>
        void SetGroupVisibility(GroupFooterTextCalcEventArgs e, bool subGroup)
        {
            var parent = (e.Source as FooterItem).GetVisualParent();
            // With no visual parent found, nothing is changed.
            if (parent != null)
            {
                // This reads the typed DataViewModel property declared below, so it expects the
                // view's model to be a CategoryTransactionsDataViewModel.
                if (DataViewModel.FilterProperties.IsConsolidated)
                {
                    if (subGroup)
                        parent.Visibility = System.Windows.Visibility.Hidden;
                    else
                        parent.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    if (subGroup)
                        parent.Visibility = System.Windows.Visibility.Visible;
                    else
                        parent.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Fills the report header's date range and period 13 note. Nothing is set when the view
        /// model is absent or of another type, because the typed property then returns null.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;
                var control = DataViewModel;

                // A missing date becomes an empty string, so a report with only a start date shows
                // "<start> To " and one with neither date shows " To ".
                string start_date = control.StartDate.HasValue ? control.StartDate.Value.ToShortDateString() : string.Empty;
                string end_date = control.EndDate.HasValue ? control.EndDate.Value.ToShortDateString() : string.Empty;

                ReportDateRangeField.Text = string.Format("{0} To {1}", start_date, end_date);

                // The asterisk note is requested whenever P13Option is anything other than
                // Combine.
                SetPeriod13AsteriskNote(DataViewModel.P13Option != Period13Options.Combine);
            }
        }

        /// <summary>
        /// Hides the base property with a typed view; the as cast yields null when the base model
        /// is a different type, rather than throwing.
        /// </summary>
        protected new CategoryTransactionsDataViewModel DataViewModel
        {
            get { return base.DataViewModel as CategoryTransactionsDataViewModel; }
        }

        /// <summary>
        /// Decides per column whether a row's cell can be clicked. Identity and date-of-event
        /// columns are always enabled, text columns need non-empty text, and nullable dates need a
        /// value.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var viewModel = dataModel as RFCategoryTransactionsDataModel;
            if (viewModel != null)
            {
                switch (columnName)
                {
                    case "EventId":
                        return true;
                    case "Source":
                        return true;
                    case "DateOccurred":
                        return true;
                    case "FormattedAccountNumber":
                        return true;
                    case "Memo":
                        return (!string.IsNullOrEmpty(viewModel.Memo));
                    case "Debit":
                        // Debit and Credit are enabled for any non-null, non-zero amount,
                        // negatives included.
                        return (viewModel.Debit != null && viewModel.Debit != 0);
                    case "Credit":
                        return (viewModel.Credit != null && viewModel.Credit != 0);
                    case "AccountName":
                        return !string.IsNullOrEmpty(viewModel.AccountName);
                    case "AllocationMemo":
                        return !string.IsNullOrEmpty(viewModel.AllocationMemo);
                    case "JobNo":
                        return !string.IsNullOrEmpty(viewModel.JobNo);
                    case "SubJobOf":
                        return !string.IsNullOrEmpty(viewModel.SubJobOf);
                    case "JobName":
                        return !string.IsNullOrEmpty(viewModel.JobName);
                    case "JobDescription":
                        return !string.IsNullOrEmpty(viewModel.JobDescription);
                    case "JobContact":
                        return !string.IsNullOrEmpty(viewModel.JobContact);
                    case "PercentCompleted":
                        return !string.IsNullOrEmpty(viewModel.PercentCompleted);
                    case "StartDate":
                        return viewModel.StartDate.HasValue;
                    case "EndDate":
                        return viewModel.EndDate.HasValue;
                    case "JobManager":
                        return !string.IsNullOrEmpty(viewModel.JobManager);
                    case "LinkedCustomer":
                        return !string.IsNullOrEmpty(viewModel.LinkedCustomer);
                    case "JobStatus":
                        return !string.IsNullOrEmpty(viewModel.JobStatus);
                    case "Reimbursable":
                        return !string.IsNullOrEmpty(viewModel.Reimbursable);
                    case "Name":
                        return !string.IsNullOrEmpty(viewModel.Name);
                    case "Currency":
                        return !string.IsNullOrEmpty(viewModel.Currency);
                    case "Description":
                        return !string.IsNullOrEmpty(viewModel.Description);
                    case "TaxCode":
                        return !string.IsNullOrEmpty(viewModel.TaxCode);
                    case "TaxAmount":
                        // Unlike Debit and Credit, TaxAmount is enabled for zero as well as
                        // positive amounts; null and negative amounts are disabled.
                        return (viewModel.TaxAmount != null && viewModel.TaxAmount >= 0);
                    case "InvPONo":
                        return !string.IsNullOrEmpty(viewModel.InvPONo);
                    case "Terms":
                        return !string.IsNullOrEmpty(viewModel.Terms);
                    case "Comments":
                        return !string.IsNullOrEmpty(viewModel.Comments);
                    case "DueDate":
                        return viewModel.DueDate.HasValue;
                    case "PromisedDate":
                        return viewModel.PromisedDate.HasValue;
                    case "Salesperson":
                        return !string.IsNullOrEmpty(viewModel.Salesperson);
                    case "ReconciledDate":
                        return viewModel.ReconciledDate.HasValue;
                }
            }
            // A model of another type, or a column not listed above, is never drillable.
            return false;
        }

        /// <summary>
        /// Handles clicks on data-record cells: it repeats a value check for the clicked column and
        /// then opens the business event behind the row. Other drilldown types are ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFCategoryTransactionsDataModel dataModel = null;
                string columnName = string.Empty;

                // Returns without action when the column name and row model cannot be resolved
                // from the event.
                if (!GetDrilldownCellDetails<RFCategoryTransactionsDataModel>(drillDownArgs, out columnName, out dataModel))
                    return;

                // The switch has no default, so a column not listed here falls through and still
                // opens the business event.
                switch (columnName)
                {
                    case "EventId":
                        if (string.IsNullOrEmpty(dataModel.EventId)) { return; }
                        break;
                    case "Source":
                        if (string.IsNullOrEmpty(dataModel.Source)) { return; }
                        break;
                    case "DateOccurred":
                        // DateOccurred has no value check and always proceeds.
                        break;
                    case "FormattedAccountNumber":
                        if (string.IsNullOrEmpty(dataModel.FormattedAccountNumber)) { return; }
                        break;
                    case "Memo":
                        if (string.IsNullOrEmpty(dataModel.Memo)) { return; }
                        break;
                    case "Debit":
                        // Null or zero amounts stop the drilldown; a negative amount proceeds.
                        if (dataModel.Debit == null || dataModel.Debit == 0) { return; }
                        break;
                    case "Credit":
                        if (dataModel.Credit == null || dataModel.Credit == 0) { return; }
                        break;
                    case "AccountName":
                        if (string.IsNullOrEmpty(dataModel.AccountName)) { return; }
                        break;
                    case "AllocationMemo":
                        if (string.IsNullOrEmpty(dataModel.AllocationMemo)) { return; }
                        break;
                    case "JobNo":
                        if (string.IsNullOrEmpty(dataModel.JobNo)) { return; }
                        break;
                    case "SubJobOf":
                        if (string.IsNullOrEmpty(dataModel.SubJobOf)) { return; }
                        break;
                    case "JobName":
                        if (string.IsNullOrEmpty(dataModel.JobName)) { return; }
                        break;
                    case "JobDescription":
                        if (string.IsNullOrEmpty(dataModel.JobDescription)) { return; }
                        break;
                    case "JobContact":
                        if (string.IsNullOrEmpty(dataModel.JobContact)) { return; }
                        break;
                    case "PercentCompleted":
                        if (string.IsNullOrEmpty(dataModel.PercentCompleted)) { return; }
                        break;
                    case "StartDate":
                        if (!dataModel.StartDate.HasValue) { return; }
                        break;
                    case "EndDate":
                        if (!dataModel.EndDate.HasValue) { return; }
                        break;
                    case "JobManager":
                        if (string.IsNullOrEmpty(dataModel.JobManager)) { return; }
                        break;
                    case "LinkedCustomer":
                        if (string.IsNullOrEmpty(dataModel.LinkedCustomer)) { return; }
                        break;
                    case "JobStatus":
                        if (string.IsNullOrEmpty(dataModel.JobStatus)) { return; }
                        break;
                    case "Reimbursable":
                        if (string.IsNullOrEmpty(dataModel.Reimbursable)) { return; }
                        break;
                    case "Name":
                        if (string.IsNullOrEmpty(dataModel.Name)) { return; }
                        break;
                    case "Currency":
                        if (string.IsNullOrEmpty(dataModel.Currency)) { return; }
                        break;
                    case "Description":
                        if (string.IsNullOrEmpty(dataModel.Description)) { return; }
                        break;
                    case "TaxCode":
                        if (string.IsNullOrEmpty(dataModel.TaxCode)) { return; }
                        break;
                    case "TaxAmount":
                        // Only an exact 0 stops the drilldown here. A null TaxAmount proceeds,
                        // because the lifted comparison null == 0 is false, and negative amounts
                        // proceed as well.
                        if (dataModel.TaxAmount == 0) { return; }
                        break;
                    case "InvPONo":
                        if (string.IsNullOrEmpty(dataModel.InvPONo)) { return; }
                        break;
                    case "Terms":
                        if (string.IsNullOrEmpty(dataModel.Terms)) { return; }
                        break;
                    case "Comments":
                        if (string.IsNullOrEmpty(dataModel.Comments)) { return; }
                        break;
                    case "DueDate":
                        if (!dataModel.DueDate.HasValue) { return; }
                        break;
                    case "PromisedDate":
                        if (!dataModel.PromisedDate.HasValue) { return; }
                        break;
                    case "Salesperson":
                        if (string.IsNullOrEmpty(dataModel.Salesperson)) { return; }
                        break;
                    case "ReconciledDate":
                        if (!dataModel.ReconciledDate.HasValue) { return; }
                        break;
                }
                // The view is opened by BusEventId, not by the EventId string that was checked for
                // the EventId column.
                App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.BusEventId);
            }
        }
    }
}
