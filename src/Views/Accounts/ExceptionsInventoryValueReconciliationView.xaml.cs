/*
 * Inventory value reconciliation exceptions report. Each group footer shows total debits, total
 * credits and, in one of two difference cells, how far the larger side exceeds the smaller. The
 * constructor wires four footer Calc events to handlers that write formatted currency into
 * CalculationOutput. Those handlers share SumOfDebit and SumOfCredit as scratch values, and each
 * handler overwrites them. Clicking a row cell opens its business event, while clicking an enabled
 * group header opens the account record window; the same per-column rules gate both
 * IsCellDrilldownEnable and OnReportDrilldown.
 */
#region

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Linq;
using System.Windows.Data;


#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    [Serializable]
    public partial class ExceptionsInventoryValueReconciliationView : ReportView
    {
        #region Constructors
        public ExceptionsInventoryValueReconciliationView()
        {
            InitializeComponent();

            // Each footer field gets its own handler; the two difference handlers recompute both
            // sums themselves, so they do not depend on the total handlers running first.
            this.totalDebitFooter.Calc += OnSumTotalDebit;
            this.totalCreditFooter.Calc += OnSumTotalCredit;
            this.differenceFooterDebit.Calc += OnDiffDebit;
            this.differenceFooterCredit.Calc += OnDiffCredit;
        }

        #endregion

        #region Properties
        private ExceptionsInventoryValueReconciliationDataViewModel EXCDataViewModel => DataViewModel as ExceptionsInventoryValueReconciliationDataViewModel;

        /// <summary>
        /// Passed to every FormatCurrency call here; nothing in this class assigns it, so it keeps
        /// its default of false.
        /// </summary>
        private bool roundToWholeDollar;

        public decimal? SumOfDebit { get; set; }
        public decimal? SumOfCredit { get; set; }
        #endregion

        /// <summary>
        /// Fills the debit-side difference cell only when debits exceed credits, using the
        /// recursive Sum so nested subgroups count; for example, debits of 150 and credits of 100
        /// put 50 here and leave the credit-side cell empty.
        /// </summary>
        private void OnDiffDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            SumOfDebit = Sum(e.Group, "Debit");
            SumOfCredit = Sum(e.Group, "Credit");
            decimal? difference = SumOfDebit - SumOfCredit;

            if (SumOfDebit > SumOfCredit)
                e.CalculationOutput = difference != null ? difference.Value.FormatCurrency(roundToWholeDollar) : "";
            else
                e.CalculationOutput = "";
        }

        /// <summary>
        /// Mirror of OnDiffDebit: when credits of 120 exceed debits of 80 the raw difference is
        /// -40, so Math.Abs turns it into 40 before formatting; equal sums leave both difference
        /// cells empty.
        /// </summary>
        private void OnDiffCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            SumOfDebit = Sum(e.Group, "Debit");
            SumOfCredit = Sum(e.Group, "Credit");
            decimal? difference = SumOfDebit - SumOfCredit;

            if (SumOfCredit > SumOfDebit)
            {
                difference = Math.Abs(difference.Value);
                e.CalculationOutput = difference != null ? difference.Value.FormatCurrency(roundToWholeDollar) : "";
            }
            else
                e.CalculationOutput = "";
        }

        private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            // Unlike Sum, this reads only the group's direct items and treats each one as a row
            // model; LINQ's nullable Sum skips null debits and yields zero rather than null.
            SumOfDebit = e.Group.Items.Cast<RFExceptionsInventoryValueReconciliationDataModel>().Sum(model => model.Debit);
            e.CalculationOutput = SumOfDebit != null ? SumOfDebit.Value.FormatCurrency(roundToWholeDollar) : "";
        }

       private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            SumOfCredit = e.Group.Items.Cast<RFExceptionsInventoryValueReconciliationDataModel>().Sum(model => model.Credit);
            e.CalculationOutput = SumOfCredit != null ? SumOfCredit.Value.FormatCurrency(roundToWholeDollar) : "";
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {

            //DataModels list
            var dataModelList = dataModel as RFExceptionsInventoryValueReconciliationDataModel;

            // Any other row type is never clickable; for a row model, every column is clickable
            // except Memo, Debit, Credit or JobNumber when that cell is empty or null.
            if (dataModelList == null)
                return false;

                if ("Memo" == columnName || "Debit" == columnName || "Credit" == columnName ||"JobNumber" == columnName)
                {
                    if (("Memo" == columnName && string.IsNullOrEmpty(dataModelList.Memo))
                        || ("Debit" == columnName && dataModelList.Debit == null)
                        || ("Credit" == columnName && dataModelList.Credit == null)
                        || ("JobNumber" == columnName && string.IsNullOrEmpty(dataModelList.JobNumber)))
                    {
                        return false;
                    }

                }
                return true;
           
        }

        #region Overrides Methods

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Row-cell clicks and group-header clicks are told apart by both the DrilldownType and
            // the concrete argument type; any other combination does nothing.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFExceptionsInventoryValueReconciliationDataModel dataModel = null;
                string columnName = string.Empty;
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                    return;

                // Repeats the IsCellDrilldownEnable column rules, so an empty Memo, Debit, Credit
                // or JobNumber cell opens nothing.
                if ("Memo" == columnName || "Debit" == columnName || "Credit" == columnName || "JobNumber" == columnName)
                {
                    if (("Memo" == columnName && string.IsNullOrEmpty(dataModel.Memo))
                        || ("Debit" == columnName && dataModel.Debit == null)
                        || ("Credit" == columnName && dataModel.Credit == null)
                        || ("JobNumber" == columnName && string.IsNullOrEmpty(dataModel.JobNumber)))
                    {
                        return;
                    }

                }

                RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.EventId);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                var sender = (drillDownArgs as ReportGroupHeaderDrilldownEventArgs).Sender as VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFTextBlock;

                // Only a header rendered as an RFTextBlock with drilldown switched on reacts.
                if (sender == null || !sender.IsDrillDownEnabled)
                    return;

                RFExceptionsInventoryValueReconciliationDataModel dataModel = null;
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                    return;

                // Opens the record named by the row's AccountRecordID in the ExTypeOpening window,
                // passing the row's runtime type and EditMode.UnprotectedEntry.
                VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.ExTypeOpening, (dataModel).GetType(), dataModel.AccountRecordID, EditMode.UnprotectedEntry);
            }
        }

        protected override void SetBaseReportFields()
        {
            if (EXCDataViewModel != null)
            {
                SetReportDateField(EXCDataViewModel.AsOfDate.Value);
            }
        }

        #endregion

        /// <summary>
        /// Adds up one field across a group, recursing into nested CollectionViewGroup items so
        /// that totals include every level. Null values count as zero, and an empty or null group
        /// gives zero. Any field name other than Debit or Credit also gives zero.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
                return decimal.Zero;

            decimal sum = new decimal();

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum = sum + Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFExceptionsInventoryValueReconciliationDataModel)
                {
                    var dataModel = item as RFExceptionsInventoryValueReconciliationDataModel;
                    if (fieldName == "Debit")
                        sum = sum + (dataModel.Debit == null ? decimal.Zero : dataModel.Debit.Value);
                    else if (fieldName == "Credit")
                        sum = sum + (dataModel.Credit == null ? decimal.Zero : dataModel.Credit.Value);
                }
            }

            return sum;
        }

    }
}
