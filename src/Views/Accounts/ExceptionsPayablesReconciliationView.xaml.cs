/*
 * Code-behind for a payables reconciliation report grid. It hides placeholder rows with negative
 * Ids, totals debit and credit in group footers, and shows the debit-minus-credit difference under
 * whichever side is larger. The total handlers store their sums in SumOfDebit and SumOfCredit, and
 * the difference handlers read them, so a group's totals must be calculated before its
 * differences. Drilldown opens the business event behind a row unless the clicked cell is empty.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for ExceptionsPayablesReconciliationView.xaml
    /// </summary>
    [Serializable]
    public partial class ExceptionsPayablesReconciliationView
    {
        private bool roundToWholeDollar;

        public ExceptionsPayablesReconciliationView()
        {
            InitializeComponent();
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // The two difference footers depend on the sums left behind by the two total footers.
            totalDebitFooter.Calc += OnSumTotalDebit;
            totalCreditFooter.Calc += OnSumTotalCredit;
            differenceFooterDebit.Calc += OnDiffDebit;
            differenceFooterCredit.Calc += OnDiffCredit;
        }

        private ExceptionsPayablesReconciliationDataViewModel ExceptionsPayablesReconciliationDataViewModel
        {
            get { return DataViewModel as ExceptionsPayablesReconciliationDataViewModel; }
        }

        /// <summary>
        /// Shared between footer handlers: the total handlers set these for the group most recently
        /// summed, and the difference handlers read them.
        /// </summary>
        public decimal? SumOfDebit { get; set; }
        public decimal? SumOfCredit { get; set; }

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var curr = e.Row.Item as RFExceptionsPayablesReconciliationDataModel;

            if (curr == null)
                return;

            // A row with Id -1 stays in the data but is collapsed on screen. Other negative Ids
            // still show here, whereas printing hides every Id below zero.
            if (curr.Id == -1)
            {
                e.Row.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
        }

        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            var row = pe.ReportDataItem as RFExceptionsPayablesReconciliationDataModel;

            // Printing collapses the item's whole container for any negative Id, for example -1 or
            // -2.
            if (row != null && row.Id < 0)
            {
                pe.Container.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
        }

        public override void OnColumnAdded()
        {
            // The total and difference footer groups stay shown while at least one amount column
            // is visible. OnColumnRemoved reaches the same result by negating the case where both
            // are collapsed.
            var visible = (clmCredit.Visibility == System.Windows.Visibility.Visible || clmDebit.Visibility == System.Windows.Visibility.Visible);
            SetGroupVisibility(visible, "IsDisplayDifferenceDummy", "IsDisplayTotalDummy");
        }

        public override void OnColumnRemoved()
        {
            var visible = !(clmCredit.Visibility == System.Windows.Visibility.Collapsed && clmDebit.Visibility == System.Windows.Visibility.Collapsed);
            SetGroupVisibility(visible, "IsDisplayDifferenceDummy", "IsDisplayTotalDummy");
        }

        private void OnDiffDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // A single-entry group is read as holding a nested CollectionViewGroup, so its first
            // row comes from that subgroup. If that row is the -1 placeholder, the footer's parent
            // is collapsed.
            if (e.Group.ItemCount == 1)
            {
                var allItems = (System.Windows.Data.CollectionViewGroup)e.Group.Items[0];
                var cvgRow=allItems.Items.Cast<RFExceptionsPayablesReconciliationDataModel>().First();
                ShowHideReportFooter(e, cvgRow.Id != -1);
            }

            // The difference is null if either total is null; then the comparison below is false
            // and the footer stays blank. For example, debit 150 and credit 100 show 50 here.
            var diff = (SumOfDebit - SumOfCredit);

            if (SumOfDebit > SumOfCredit)
            {
                e.CalculationOutput = diff != null ? diff.Value.FormatCurrency(roundToWholeDollar) : "";
                return;
            }
            
            e.CalculationOutput = "";
        }

        private void OnDiffCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // When credit is larger the difference is negative, so its absolute value is shown:
            // debit 100 and credit 150 give -50, which displays as 50. Equal totals leave both
            // difference footers blank.
            var diff = (SumOfDebit - SumOfCredit);

            if (SumOfCredit > SumOfDebit)
            {
                diff = Math.Abs(diff.Value);
                e.CalculationOutput = diff != null ? diff.Value.FormatCurrency(roundToWholeDollar) : "";
                return;
            }
            
            e.CalculationOutput = "";
        }

        private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // Unlike OnDiffDebit, this reads a single-entry group directly as a data row.
            if(e.Group.ItemCount == 1)
            {
                var cvgRow = e.Group.Items.Cast<RFExceptionsPayablesReconciliationDataModel>().First();
                ShowHideReportFooter(e, cvgRow.Id != -1);
            }

            // LINQ's nullable Sum skips null debits and returns 0 for an empty or all-null group,
            // so the stored value is not null after this line.
            SumOfDebit = e.Group.Items.Cast<RFExceptionsPayablesReconciliationDataModel>().Sum<RFExceptionsPayablesReconciliationDataModel>(a => a.Debit);
            e.CalculationOutput = SumOfDebit != null ? SumOfDebit.Value.FormatCurrency(roundToWholeDollar) : "";
        }

        private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // Null credits are skipped, so credits of 40 and null sum to 40.
            SumOfCredit = e.Group.Items.Cast<RFExceptionsPayablesReconciliationDataModel>().Sum<RFExceptionsPayablesReconciliationDataModel>(a => a.Credit);
            e.CalculationOutput = SumOfCredit != null ? SumOfCredit.Value.FormatCurrency(roundToWholeDollar) : "";
        }

        private void ShowHideReportFooter(GroupFooterTextCalcEventArgs e, bool show)
        {
            //WORKAROUND TO HIDE THOSE SEPARATELY MANAGED FOOTER ITEMS.
            if (!(e.Source is FooterItem)) 
                return;
            // The visual parent is collapsed rather than the footer element itself, which hides
            // the whole footer cell.
            var parent = (e.Source as FooterItem).GetVisualParent();

            if (parent != null)
                parent.Visibility = show ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var modelItem = dataModel as RFExceptionsPayablesReconciliationDataModel;
            if (modelItem == null)
                return false;

            // Only these four columns can be disabled, and only when their value is empty or
            // absent. Every other column is enabled for rows of this model type.
            if (columnName == "Memo" || columnName == "Debit" ||
                columnName == "Credit" || columnName == "JobNumber")
            {
                //cases for cell drilldown disable
                if ((columnName == "Memo" && string.IsNullOrEmpty(modelItem.Memo)) ||
                    (columnName == "Debit" && !modelItem.Debit.HasValue) ||
                    (columnName == "Credit" && !modelItem.Credit.HasValue) ||
                    (columnName == "JobNumber" && string.IsNullOrEmpty(modelItem.JobNumber)))
                    {
                        return false;
                    }
            }

            return true;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                return;
            RFExceptionsPayablesReconciliationDataModel drillDownRow = null;
            var commandParameter = string.Empty;
            // The clicked column and row come from the base helper. The grid's enable rule is
            // checked again before the row's business event opens.
            if (!this.GetDrilldownCellDetails(drillDownArgs, out commandParameter, out drillDownRow))
                return;
            if (!IsCellDrilldownEnable(commandParameter, drillDownRow))
            {
                return;
            }
            RFDataViewModelFactory.ShowBusinessEventUIView(drillDownRow.EventId);
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                // AsOfDate must have a value, since .Value is read unchecked. The asterisk note
                // appears when there are period 13 transactions or the option adds to period 13.
                SetReportDateField(ExceptionsPayablesReconciliationDataViewModel.AsOfDate.Value);
                SetPeriod13AsteriskNote(ExceptionsPayablesReconciliationDataViewModel.Has13PeriodTransaction || ExceptionsPayablesReconciliationDataViewModel.P13Option == Period13Options.AddTo13);
            }
        }

    }
}
