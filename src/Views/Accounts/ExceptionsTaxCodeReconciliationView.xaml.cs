/*
 * Code-behind for a grouped tax code reconciliation report that hides placeholder rows and fills
 * in group footers. Rows whose Id is -1 are collapsed both on screen and when printing. Footer
 * handlers compute debit and credit totals and show the debit minus credit difference under
 * whichever column is larger. The label footers collapse their grid when the group's
 * out-of-balance amount is zero. SumOfDebit and SumOfCredit are shared by every footer handler, so
 * each one overwrites what the previous one stored. Drilldown opens a business event for a detail
 * cell, and an account, find-transactions or tax code window for a group header.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.DataModels;
using VALNEVIK.Huxley.RF.API.DataModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for ExceptionsTaxCodeReconciliationView.xaml
    /// </summary>
    public partial class ExceptionsTaxCodeReconciliationView : ReportView
    {
        #region BaseReportView Support

        /// <summary>
        /// Rounding flag passed to every FormatCurrency call made by the footer handlers.
        /// </summary>
        private bool roundToWholeDollar;
        /// <summary>
        /// Holds the debit total from whichever footer handler ran last, so it reflects the most
        /// recently calculated group only.
        /// </summary>
        public decimal? SumOfDebit { get; set; }
        public decimal? SumOfCredit { get; set; }

        public ExceptionsTaxCodeReconciliationView()
        {
            InitializeComponent();

            // Placeholder rows are hidden as the grid materialises each row.
            ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(ReportDataListView_LoadingRow);

            // These two label footers produce no text; their handler only decides whether the
            // footer grid stays visible.
            differenceLabel.Calc += new GroupFooterTextCalcEventHandler(differenceLabel_Calc);
            totalLabel.Calc += new GroupFooterTextCalcEventHandler(totalLabel_Calc);

            totalDebitFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalDebit);
            totalCreditFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalCredit);

            // Both difference footers recompute the full sums, so each one works whatever order
            // the footers are calculated in.
            differenceFooterDebit.Calc += new GroupFooterTextCalcEventHandler(OnDiffDebit);
            differenceFooterCredit.Calc += new GroupFooterTextCalcEventHandler(OnDiffCredit);
        }

        /// <summary>
        /// Only rows of the reconciliation model type are checked, and a row is collapsed only when
        /// its Id is -1.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            RFExceptionsTaxCodeReconciliationDataModel dataRow = e.Row.Item as RFExceptionsTaxCodeReconciliationDataModel;
            if (dataRow == null) { return; }

            if (dataRow.Id == -1)
            {
                e.Row.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The printing counterpart of the LoadingRow handler; only Detail items are checked, so
        /// headers and footers always print.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            if (pe.ReportDataItemType == ReportDataItemType.Detail)
            {
                RFExceptionsTaxCodeReconciliationDataModel dataRow = pe.ReportDataItem as RFExceptionsTaxCodeReconciliationDataModel;
                if (dataRow == null) { return; }

                if (dataRow.Id == -1)
                {
                    pe.Container.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Sums through the recursive Sum helper, which counts null amounts as zero and includes
        /// nested subgroups. Example: debit 150 and credit 100 give 50, shown here, and the credit
        /// difference footer stays blank.
        /// </summary>
        private void OnDiffDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }
            SumOfDebit = Sum(e.Group, "Debit");
            // get sum Credit.
            SumOfCredit = Sum(e.Group, "Credit");
            decimal? diffValue = SumOfDebit - SumOfCredit;

            // When the sums are equal, neither difference footer shows a value.
            if (SumOfDebit > SumOfCredit)
            {
                e.CalculationOutput = diffValue != null ? diffValue.Value.FormatCurrency(roundToWholeDollar) : "";
            }
            else
            {
                e.CalculationOutput = "";
            }

        }

        /// <summary>
        /// Example: debit 100 and credit 150 give -50, which is shown as 50 in the credit column
        /// while the debit difference footer stays blank.
        /// </summary>
        private void OnDiffCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }
            SumOfDebit = Sum(e.Group, "Debit");
            // get sum Credit.
            SumOfCredit = Sum(e.Group, "Credit");

            decimal? diffValue = SumOfDebit - SumOfCredit;

            if (SumOfCredit > SumOfDebit)
            {
                // diffValue has a value here because Sum returns a non-nullable decimal for both
                // operands.
                diffValue = Math.Abs(diffValue.Value);
                e.CalculationOutput = diffValue != null ? diffValue.Value.FormatCurrency(roundToWholeDollar) : "";
            }
            else
            {
                e.CalculationOutput = "";
            }
        }

        private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }
            // Reads only the group's direct items, each taken as a data row, unlike the recursive
            // Sum helper; Enumerable.Sum over nullable decimals skips nulls and returns 0 when
            // every value is null.
            SumOfDebit = (from RFExceptionsTaxCodeReconciliationDataModel a in e.Group.Items select a.Debit).Sum();
            e.CalculationOutput = SumOfDebit != null ? SumOfDebit.Value.FormatCurrency(roundToWholeDollar) : "";
        }

        private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }
            SumOfCredit = (from RFExceptionsTaxCodeReconciliationDataModel a in e.Group.Items select a.Credit).Sum();
            e.CalculationOutput = SumOfCredit != null ? SumOfCredit.Value.FormatCurrency(roundToWholeDollar) : "";
        }

        void totalLabel_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The result of AutoHandleHideFooterGroup is not used; only its side effect on grid
            // visibility matters.
            if (e.Group == null) { return; }

            AutoHandleHideFooterGroup(EXPDataViewModel, e);
        }

        void differenceLabel_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) { return; }
            AutoHandleHideFooterGroup(EXPDataViewModel, e);
        }
        #endregion
        /// <summary>
        /// Typed access to the base DataViewModel; it is null when the base holds a different view
        /// model type.
        /// </summary>
        private ExceptionsTaxCodeReconciliationDataViewModel EXPDataViewModel
        {
            get { return DataViewModel as ExceptionsTaxCodeReconciliationDataViewModel; }
        }

        /// <summary>
        /// Disables drilldown for an empty Memo or JobNumber and for a null Debit or Credit. Any
        /// other column is enabled as long as the row is the reconciliation model type.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var rowDataModel = dataModel as RFExceptionsTaxCodeReconciliationDataModel;
            if (rowDataModel == null) { return false; }

            switch (columnName)
            {
                case "Memo":
                    if (string.IsNullOrEmpty(rowDataModel.Memo))
                    {
                        return false;
                    }
                    break;
                case "Debit":
                    if (rowDataModel.Debit == null)
                    {
                        return false;
                    }
                    break;
                case "Credit":
                    if (rowDataModel.Credit == null)
                    {
                        return false;
                    }
                    break;
                case "JobNumber":
                    if (string.IsNullOrEmpty(rowDataModel.JobNumber))
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Detail cells and group headers take separate paths; any other drilldown type is ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFExceptionsTaxCodeReconciliationDataModel rowDataModel = null;
                string drillDownField = string.Empty;
                if (!GetDrilldownCellDetails(drillDownArgs, out drillDownField, out rowDataModel))
                    return;

                // The same empty-value checks as IsCellDrilldownEnable, so a click on a blank cell
                // opens nothing; clicks on other columns fall through to the business event.
                if (drillDownField == "Memo" || drillDownField == "Debit" || drillDownField == "Credit" || drillDownField == "JobNumber")
                {
                    if ((drillDownField == "Memo") && (String.IsNullOrEmpty(rowDataModel.Memo)))
                        return;

                    if ((drillDownField == "Debit") && (rowDataModel.Debit == null))
                        return;

                    if ((drillDownField == "Credit") && (rowDataModel.Credit == null))
                        return;

                    if ((drillDownField == "JobNumber") && (String.IsNullOrEmpty(rowDataModel.JobNumber)))
                        return;

                }
                // The business event window is opened with the row's Id.
                VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(rowDataModel.Id);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // The header must be an RFTextBlock with drilldown enabled, or the click is
                // ignored.
                RFTextBlock txtBlock = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;
                if (txtBlock == null || !txtBlock.IsDrillDownEnabled)
                {
                    return;
                }
                RFExceptionsTaxCodeReconciliationDataModel dataRow = null;
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataRow))
                {
                    return;
                }

                // The window is chosen by the row's runtime type and the account record id,
                // defaulting to the account view with no extra arguments.
                Type TType = dataRow.GetType();
                int? objectId = dataRow.AccountRecordID;
                object[] args = null;
                var uiType = UIViewType.Account;

                // For a parent grouping, a nonzero actual balance opens find-transactions limited
                // to that account and the report's start and end dates. A zero balance keeps the
                // account view, and any other grouping opens the tax code view for the same record
                // id.
                if (((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).GroupByItem is RFExceptionsTaxCodeReconciliationParentDataModel)
                {
                    if (dataRow.ActualAccountBalance != decimal.Zero)
                    {
                        uiType = UIViewType.FindTransactions;
                        FindTransactionsSearchFilter findTransactionsSearchFilter = new FindTransactionsSearchFilter();
                        findTransactionsSearchFilter.AccountID = dataRow.AccountRecordID;
                        findTransactionsSearchFilter.FromDate = EXPDataViewModel.StartDate;
                        findTransactionsSearchFilter.ToDate = EXPDataViewModel.EndDate;
                        args = new object[] { findTransactionsSearchFilter, FindTransactionsType.Account };
                    }
                }
                else
                {
                    uiType = UIViewType.TaxCode;
                }

                VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(uiType, TType, objectId, EditMode.EditOrCreate, args);
            }
        }
        protected override void SetBaseReportFields()
        {
            if (EXPDataViewModel != null)
            {
                DateTime fromDate = EXPDataViewModel.StartDate;
                DateTime toDate = EXPDataViewModel.EndDate;
                // Produces text such as "<start> To <end>", with both dates in the formatter's
                // short date form.
                ReportDateRangeField.Text = String.Format("{0} {1} {2}", Formatter.Instance.ShortDate(fromDate), "To", Formatter.Instance.ShortDate(toDate));
                ReportDateRangeField.Visibility = Visibility.Visible;
                SetPeriod13Note(EXPDataViewModel.Has13PeriodTransaction);
            }
        }

        /// <summary>
        /// Uses the footer group's name as the master record key. A nonzero out-of-balance amount
        /// returns false and leaves the footer visible. A zero amount collapses the RFGrid found
        /// from the footer item and returns true. With no view model, it returns true and changes
        /// nothing.
        /// </summary>
        public bool AutoHandleHideFooterGroup(ExceptionsTaxCodeReconciliationDataViewModel dataViewModel, GroupFooterTextCalcEventArgs footerItemArgs)
        {
            bool doShow = true;
            if (dataViewModel != null)
            {
                string curMasterRecordID = footerItemArgs.Group.Name.ToString();
                if (dataViewModel.GetOutOfBalance(curMasterRecordID) != 0)
                {
                    doShow = false;
                }
                if (doShow && footerItemArgs.Source is FooterItem)
                {
                    RFGrid ownerGrid = (footerItemArgs.Source as FooterItem).GetSelfAndParentByType<RFGrid>();
                    if (ownerGrid != null)
                    {
                        ownerGrid.Visibility = Visibility.Collapsed;
                        // If no owning grid is found, the method still returns true but hides
                        // nothing.
                        return true;
                    }
                }
            }
            return doShow;
        }

        #region Private Methods

        /// <summary>
        /// Totals one field recursively through nested groups. A null or empty group yields zero,
        /// null amounts add zero, items of other types are skipped, and an unrecognised field name
        /// adds nothing. Example: a subgroup with debits 10 and null plus a direct row with debit 5
        /// gives 15.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }
            decimal total = default(decimal);
            foreach (var child in group.Items)
            {
                if (child is CollectionViewGroup)
                {
                    total += Sum(child as CollectionViewGroup, fieldName);
                }
                else if (child is RFExceptionsTaxCodeReconciliationDataModel)
                {
                    var dataRow = child as RFExceptionsTaxCodeReconciliationDataModel;
                    switch (fieldName)
                    {
                        case "Debit":
                            total += dataRow.Debit == null ? decimal.Zero : dataRow.Debit.Value;
                            break;
                        case "Credit":
                            total += dataRow.Credit == null ? decimal.Zero : dataRow.Credit.Value;
                            break;
                    }
                }
            }
            return total;
        }
        #endregion
    }
}
