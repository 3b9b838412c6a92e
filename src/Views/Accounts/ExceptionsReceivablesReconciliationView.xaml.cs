/*
 * A report view for receivables reconciliation exceptions. Rows with Id -1 are hidden both in the
 * grid and when printing. Group footers show the debit and credit totals and the difference, which
 * appears under whichever side is larger. OnDiffDebit computes the two group sums into fields that
 * OnDiffCredit then reads, so the debit difference footer must be calculated before the credit one
 * for the same group. Drilldown on a cell that holds a value opens the row's business event, and
 * the header shows the as-of date and a period 13 note.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Constants;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    [Serializable]
    public partial class ExceptionsReceivablesReconciliationView : ReportView
    {
        /// <summary>
        /// These group totals are written by OnDiffDebit and read by OnDiffCredit. They keep the
        /// last group's values until the next OnDiffDebit call.
        /// </summary>
        private decimal? SumOfDebit;
        private decimal? SumOfCredit;
        public ExceptionsReceivablesReconciliationView()
        {
            this.InitializeComponent();
            this.ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(this.ReportDataListView_LoadingRow);
            this.totalDebitFooter.Calc += new GroupFooterTextCalcEventHandler(this.OnSumTotalDebit);
            this.totalCreditFooter.Calc += new GroupFooterTextCalcEventHandler(this.OnSumTotalCredit);
            this.differenceFooterDebit.Calc += new GroupFooterTextCalcEventHandler(this.OnDiffDebit);
            this.differenceFooterCredit.Calc += new GroupFooterTextCalcEventHandler(this.OnDiffCredit);
        }

        private ExceptionsReceivablesReconciliationDataViewModel ExceptionsReceivablesReconDataViewModel => base.DataViewModel as ExceptionsReceivablesReconciliationDataViewModel;

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            RFExceptionsReceivablesReconciliationDataModel exceptionsReceivablesReconciliationDataModel = e.Row.Item as RFExceptionsReceivablesReconciliationDataModel;
            if (exceptionsReceivablesReconciliationDataModel == null)
                return;
            // Only rows whose Id is -1 are collapsed. All other rows and items of other types stay
            // visible.
            if (exceptionsReceivablesReconciliationDataModel.Id != -1)
                return;
            e.Row.Visibility = Visibility.Collapsed;
        }

        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            RFExceptionsReceivablesReconciliationDataModel itemSource = pe.ReportDataItem as RFExceptionsReceivablesReconciliationDataModel;
            if (itemSource == null || itemSource.Id != -1)
                return;
            pe.Container.Visibility = Visibility.Collapsed;
        }

        public override void OnColumnAdded()
        {
            // The difference and total footer groups stay visible while at least one of the Debit
            // or Credit columns is visible.
            bool flag = clmCredit.Visibility == Visibility.Visible || clmDebit.Visibility == Visibility.Visible;
            this.SetGroupVisibility(flag, "IsDisplayDifferenceDummy", "IsDisplayTotalDummy");
        }

        public override void OnColumnRemoved()
        {
            // This is the same rule as in OnColumnAdded, expressed as hiding the groups only when
            // both columns are collapsed.
            bool flag = clmCredit.Visibility == Visibility.Collapsed && clmDebit.Visibility == Visibility.Collapsed;
            this.SetGroupVisibility(!flag, "IsDisplayDifferenceDummy", "IsDisplayTotalDummy");
        }

        private void OnDiffDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;
            // With a single item, that item is treated as a nested group. The footer is hidden
            // when that group's first row has Id -1.
            if (e.Group.ItemCount == 1)
            {
                bool show = ((CollectionViewGroup)e.Group.Items[0]).Items.Cast<RFExceptionsReceivablesReconciliationDataModel>().First<RFExceptionsReceivablesReconciliationDataModel>().Id != -1;
                this.ShowHideReportFooter(e, show);
            }
            this.SumOfDebit = this.Sum(e.Group, "Debit");
            this.SumOfCredit = this.Sum(e.Group, "Credit");
            // The lifted arithmetic gives null if either sum is null. For example, Debit 150 and
            // Credit 100 give 50.
            decimal? difference = this.SumOfDebit - this.SumOfCredit;

            // A comparison involving a null sum is false, so the debit difference shows only when
            // debit is strictly larger. Otherwise it is empty.
            e.CalculationOutput = this.SumOfDebit > this.SumOfCredit ? (!difference.HasValue ? "" : difference.Value.FormatCurrency(false)) : "";
        }

        private void OnDiffCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;
            // This uses the sums stored by OnDiffDebit, not a fresh calculation for e.Group.
            decimal? difference = this.SumOfDebit - this.SumOfCredit;

            if (this.SumOfCredit > this.SumOfDebit)
            {
                // The comparison is true only when both sums have values, so the difference has
                // one here. For example, Debit 100 and Credit 150 give -50, which is shown as 50
                // in the credit column.
                difference = Math.Abs(difference.Value);
                e.CalculationOutput = difference.HasValue ? difference.Value.FormatCurrency(false) : "";
            }
            else
                e.CalculationOutput = "";
        }

        private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;
            if (e.Group.ItemCount == 1)
            {
                // Unlike OnDiffDebit, the group's items are cast directly to rows here, not to a
                // nested group.
                bool show = !(e.Group.Items.Cast<RFExceptionsReceivablesReconciliationDataModel>().First<RFExceptionsReceivablesReconciliationDataModel>().Id == -1);
                this.ShowHideReportFooter(e, show);
            }
            decimal? total = this.Sum(e.Group, "Debit");
            e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(false) : string.Empty;
        }

        private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            // There is no group check here. Sum returns null for a null group, which yields an
            // empty footer.
            decimal? total = this.Sum(e.Group, "Credit");
            e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(false) : string.Empty;
        }

        /// <summary>
        /// This sums the named field over rows, recursing into nested groups. It returns null only
        /// for a null or empty group. Null values, items of other types and unknown field names
        /// each add 0, so rows 10, null and 5 give 15, and a non-empty group with an unknown field
        /// gives 0.
        /// </summary>
        private decimal? Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
                return new decimal?();
            decimal? total = new decimal?();
            foreach (object obj in group.Items)
            {
                decimal? value = new decimal?();
                if (obj is CollectionViewGroup)
                    value = this.Sum(obj as CollectionViewGroup, fieldName);
                else if (obj is RFExceptionsReceivablesReconciliationDataModel)
                {
                    RFExceptionsReceivablesReconciliationDataModel exceptionsReceivablesReconciliationDataModel = obj as RFExceptionsReceivablesReconciliationDataModel;
                    switch (fieldName)
                    {
                        case "Debit":
                            value = exceptionsReceivablesReconciliationDataModel.Debit;
                            break;
                        case "Credit":
                            value = exceptionsReceivablesReconciliationDataModel.Credit;
                            break;
                        default:
                            value = new decimal?();
                            break;
                    }
                }
                decimal amount = value.GetValueOrDefault();
                if (total.HasValue)
                    total = total.Value + amount;
                else
                    total = new decimal?(amount);
            }
            return total;
        }

        private void ShowHideReportFooter(GroupFooterTextCalcEventArgs e, bool show)
        {
            // Only FooterItem sources are handled, and the whole parent panel is shown or hidden,
            // not just the text.
            if (!(e.Source is FooterItem))
                return;
            Panel visualParent = (e.Source as FooterItem).GetVisualParent();
            if (visualParent == null)
                return;
            visualParent.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data record drilldowns are handled, and other drilldown kinds are ignored.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord || !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                return;
            RFExceptionsReceivablesReconciliationDataModel dataModel = null;
            string columnName = string.Empty;
            // The enable check is repeated here, so a cell that would show no value does not open
            // the business event.
            if (!this.GetDrilldownCellDetails<RFExceptionsReceivablesReconciliationDataModel>(drillDownArgs, out columnName, out dataModel) || !this.IsCellDrilldownEnable(columnName, dataModel))
                return;
            RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.EventId);
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFExceptionsReceivablesReconciliationDataModel receivablesReconciliationDataModel = dataModel as RFExceptionsReceivablesReconciliationDataModel;
            if (receivablesReconciliationDataModel == null)
                return false;
            // The Memo, Debit, Credit and JobNumber columns allow drilldown only when that cell
            // holds a value. Every other column returns true for any row of this type.
            if (columnName == "Memo" || columnName == "Debit" || columnName == "Credit" || columnName == "JobNumber")
            {
                if (columnName == "Memo" && string.IsNullOrEmpty(receivablesReconciliationDataModel.Memo) || columnName == "Debit" && !receivablesReconciliationDataModel.Debit.HasValue || (columnName == "Credit" && !receivablesReconciliationDataModel.Credit.HasValue || columnName == "JobNumber" && string.IsNullOrEmpty(receivablesReconciliationDataModel.JobNumber)))
                    return false;
            }
            return true;
        }

        protected override void SetBaseReportFields()
        {
            if (this.ExceptionsReceivablesReconDataViewModel == null)
                return;
            // AsOfDate must have a value here, because reading Value on an empty nullable throws.
            this.SetReportDateField(this.ExceptionsReceivablesReconDataViewModel.AsOfDate.Value);
            // The asterisk note appears when the report has period 13 transactions, or when
            // P13Option is anything other than Exclude.
            this.SetPeriod13AsteriskNote(this.ExceptionsReceivablesReconDataViewModel.Has13PeriodTransaction || this.ExceptionsReceivablesReconDataViewModel.P13Option != Period13Options.Exclude);
        }
    }
}
