/*
 * Drives the code-behind for a balance sheet report that sets actual figures against budgeted
 * figures. The constructor hooks row styling and five group-footer handlers. Each footer handler
 * passes a fixed column index to DisplayNetAssets, which fills in net-asset text only under the
 * Asset group. The rounding flag is cached when the data context changes and is read later by
 * footer formatting. Clicks on cells first pass IsCellDrilldownEnable. OnReportDrilldown then
 * turns the clicked column into a window type and its parameters, and opens that window through
 * RFDataViewModelFactory.ShowUIWindow.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for BalanceSheetBudgetAnalysisView.xaml
    /// </summary>
    public partial class BalanceSheetBudgetAnalysisView : ReportView
    {
        /// <summary>
        /// Copied from DataViewProperties in OnViewDataContextChanged. It stays false until a view
        /// model of this type is bound, so any footer calculated before then formats amounts
        /// without rounding.
        /// </summary>
        private bool roundToWholeDollar;

        #region "Constructors"

        public BalanceSheetBudgetAnalysisView()
            : base()
        {
            this.InitializeComponent();
            // Styles each grid row as it is created, so styling follows rows that are recycled or
            // reloaded rather than being applied once.
            this.ReportDataListView.LoadingRow += new System.EventHandler<DataGridRowEventArgs>(this.ReportDataListView_LoadingRow);
            // Each footer cell gets its own handler, and each handler fixes the column index
            // DisplayNetAssets will fill: text 0, balance 2, budget 3, amount difference 4,
            // percent difference 5.
            this.BSTextFooter.Calc += new GroupFooterTextCalcEventHandler(this.BSTextFooter_Calc);
            this.BSFooter_Bal.Calc += new GroupFooterTextCalcEventHandler(this.BSFooter_Bal_Calc);
            this.BSFooter_Bgt.Calc += new GroupFooterTextCalcEventHandler(this.BSFooter_Bgt_Calc);
            this.BSFooter_AmtDiff.Calc += new GroupFooterTextCalcEventHandler(this.BSFooter_AmtDiff_Calc);
            this.BSFooter_PctDiff.Calc += new GroupFooterTextCalcEventHandler(this.BSFooter_PctDiff_Calc);
        }
        
        /// <summary>
        /// Hides the base property with a typed view. The "as" cast yields null when no view model
        /// is bound or when it is of another type.
        /// </summary>
        protected new BalanceSheetBudgetAnalysisDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as BalanceSheetBudgetAnalysisDataViewModel;
            }
        }

        #endregion

        #region "Footer"

        private void BSTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(0, e);
        }

        private void BSFooter_Bal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(2, e);
        }

        private void BSFooter_Bgt_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(3, e);
        }

        private void BSFooter_AmtDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(4, e);
        }

        private void BSFooter_PctDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(5, e);
        }

        #endregion

        #region "Private"

        /// <summary>
        /// Picks the footer value by the displaying index. An index outside 0 and 2 to 5 falls
        /// through the switch and sets CalculationOutput to null.
        /// </summary>
        private void DisplayNetAssets(int displaying, GroupFooterTextCalcEventArgs e)
        {
            // Footers of every group other than Asset, or a footer with no group, are left
            // untouched, so net assets appear once, under the asset section.
            if (e.Group == null || (BalanceSheetType)e.Group.Name != BalanceSheetType.Asset)
                return;

            object returnValue = null;
            switch (displaying)
            {
                case 0:
                    returnValue = RFStrings.Report_Text_NetAssets;
                    break;
                case 2:
                    returnValue = this.DataViewModel.NetAssets.FormatCurrency(this.roundToWholeDollar);
                    break;
                case 3:
                    returnValue = this.DataViewModel.NetAssetsBudgeted.FormatCurrency(this.roundToWholeDollar);
                    break;
                case 4:
                    // Actual minus budget, so overspend shows positive. For example, net assets of
                    // 1200 against a budget of 1000 gives 200, formatted with the cached rounding
                    // flag.
                    returnValue = (this.DataViewModel.NetAssets - this.DataViewModel.NetAssetsBudgeted).FormatCurrency(this.roundToWholeDollar);
                    break;
                case 5:
                    // The percentage result is assigned as returned, without the currency
                    // formatting used by the other cases.
                    returnValue = CalculationUtility.CalcPercentageDifference(this.DataViewModel.NetAssets, this.DataViewModel.NetAssetsBudgeted);
                    break;
            }
            e.CalculationOutput = returnValue;
        }

        #endregion

        /// <summary>
        /// Rows that are not budget-analysis models get no styling.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            RFBalanceSheetBudgetAnalysisDataModel dataModel = e.Row.Item as RFBalanceSheetBudgetAnalysisDataModel;
            if (dataModel == null)
                return;

            // The subtotal test runs before the level test, so a level-1 subtotal gets a subtotal
            // line and not a group gap.
            if (dataModel is RFBalanceSheetBudgetAnalysisSubTotalDataModel)
            {
                StyleHelper.Instance.DrawSubTotalLine(e.Row, dataModel.Level);
                return;
            }
            else if (dataModel.Level == 1)
            {
                StyleHelper.Instance.InsertGroupGap(e.Row);
                return;
            }
        }

        #region IReportDataItemPrintingHandler

        /// <summary>
        /// Print-preview counterpart of the row styling. It draws subtotal borders at the
        /// subtotal's level only when the printed container is a Border; other containers are
        /// skipped.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            if (pe.ReportDataItemType == ReportDataItemType.SubTotal)
            {
                if (pe.ReportDataItem is RFBalanceSheetBudgetAnalysisSubTotalDataModel)
                {
                    var subTotal = pe.ReportDataItem as RFBalanceSheetBudgetAnalysisSubTotalDataModel;
                    var border = pe.Container as System.Windows.Controls.Border;
                    if (border != null)
                    {
                        StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(border, subTotal.Level);
                    }
                }
            }
        }

        #endregion

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handler runs first so that DataViewModel reflects the new context before
            // the rounding flag is read from it.
            base.OnViewDataContextChanged(e);
            if (this.DataViewModel != null)
                this.roundToWholeDollar = this.DataViewModel.DataViewProperties.RoundToWholeDollar;
        }

        #region "Protected"

        /// <summary>
        /// Writes the report header fields. The month-year range appears only when a fiscal period
        /// date is selected, and the period 13 note is switched off for this report.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null)
            {
                if (this.DataViewModel.FilterFiscalPeriod.SelectedDate.HasValue)
                {
                    this.SetReportDateRangeFieldMonthYear(this.DataViewModel.FilterFiscalPeriod.SelectedDate.Value);
                }

                this.SetPeriod13Note(false);
            }
        }

        #endregion

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {

            string columnName;
            RFBalanceSheetBudgetAnalysisDataModel dataModel = null;

            // The helper finds the clicked column and row model, accepting detail accounts only. A
            // false result cancels the drilldown.
            if (!BalanceSheetHelper.
                GetDrilldownCellDetails<RFBalanceSheetBudgetAnalysisDataModel>(this, drillDownArgs, AcceptableType.DetailAccount, out columnName, out dataModel))
            {
                return;
            }

            // Drilldown is skipped for the default current-earnings account, whatever column was
            // clicked.
            if (RFDataViewModelFactory.DefaultCurrentEarningAccountId == dataModel.Id)
            {
                return;
            }
            
            UIViewType uiViewType = UIViewType.NONE;//default
            int selectedId = 0;
            object[] createParams = null;

            // The row's runtime type is passed on to ShowUIWindow together with the chosen window
            // type.
            var modelType = dataModel.GetType();

            switch (columnName)
            {
                // Clicking the account name opens the account window for the row's Id with no
                // extra parameters.
                case "PaddedAccountName":
                    uiViewType = UIViewType.Account;
                    selectedId = dataModel.Id;
                    break;
                case "ViewBalance":
                    uiViewType = UIViewType.FindTransactionsEx;
                    selectedId = dataModel.Id;
                    // With no selected date there is no range to search, so the drilldown is cancelled.
                    if (!this.DataViewModel.FilterFiscalPeriod.SelectedDate.HasValue)
                        return;
                    // The search covers the selected month up to the selected date. A selected
                    // date on the 17th of a month searches from the 1st through the 17th.
                    DateTime selectedDate = this.DataViewModel.FilterFiscalPeriod.SelectedDate.Value;
                    createParams = new object[] {
                        new FindTransactionsSearchFilter()
                        {
                            AccountID = dataModel.Id,
                            FromDate = selectedDate.GetFirstDayOfThisMonth(),
                            ToDate = selectedDate,
                        }, FindTransactionsType.ByDateRange
                        };
                    break;
                case "ViewBudgeted":
                    uiViewType = UIViewType.Budget;
                    selectedId = dataModel.Id;
                    // This starting value is always replaced or abandoned: a financial year type
                    // other than ThisYear or NextYear returns without opening anything.
                    BudgetFinancialYear year = BudgetFinancialYear.ThisYear;
                    switch (this.DataViewModel.FilterFiscalPeriod.SelectedFinancialYearType)
                    {
                        case FinancialYearTypes.ThisYear:
                            year = BudgetFinancialYear.ThisYear;
                            break;
                        case FinancialYearTypes.NextYear:
                            year = BudgetFinancialYear.NextYear;
                            break;
                        default:
                            return;
                    }
                    // Parameters for the budget window are passed by key. They name this view type
                    // as sender and carry the budget year and the overall-balance account type.
                    var passValues = new Dictionary<string, object>();
                    passValues.Add("sender", this.GetType().Name);
                    passValues.Add("BudgetFinancialYear", year);
                    passValues.Add("SystemAccountType", SystemAccountType.OverallBalance);
                    createParams = new object[] { passValues };
                    break;
                // Any column outside the three handled ones cancels the drilldown, which matches
                // the column list in IsCellDrilldownEnable.
                default:
                    return;
            }

            // One shared call serves all three columns. Each case has already set the window type,
            // the selected Id and any creation parameters.
            RFDataViewModelFactory.ShowUIWindow(uiViewType,
                                               modelType,
                                               selectedId,
                                                EditMode.None,
                                               createParams);
        }

        /// <summary>
        /// A cell is clickable only if it passes the shared balance sheet check and is one of the
        /// three columns OnReportDrilldown handles.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            if (!BalanceSheetHelper.IsCellDrilldownEnable(columnName, dataModel))
            {
                return false;
            }

            if (columnName == "PaddedAccountName"
                || columnName == "ViewBalance" || columnName == "ViewBudgeted")
            {
                return true;
            }

            return false;
        }
    }
}
