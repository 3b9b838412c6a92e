/*
 * Displays a multi-period profit and loss spreadsheet and handles its drilldowns. The constructor
 * attaches the grid's LoadingRow handler and a Calc handler to the text footer and to fourteen
 * numeric footers; each numeric footer runs through GroupCalculation, which turns the footer into
 * a column index and formats the matching gross, operating or net profit value from the data view
 * model. Rows and printed items are hidden or styled by level through ProfitAndLossHelper and
 * StyleHelper. Double-clicking a cell opens an account, a budget view or a transaction search,
 * chosen by column, row kind and the view model's type and year settings, and
 * IsCellDrilldownEnable applies the same column rules.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.API.Common;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for ProfitAndLossSpreadsheetView.xaml
    /// </summary>
    public partial class ProfitAndLossSpreadsheetView : ReportView
    {
        /// <summary>
        /// Starts false, so footer figures are formatted without whole-dollar rounding until the
        /// first DataFiltersChanged copies RoundToWholeDollar from the view model's properties.
        /// </summary>
        private bool roundToWholeDollar;

        /// <summary>
        /// Cast with "as", so this is null whenever the current DataViewModel is not a spreadsheet
        /// view model; OnViewDataContextChanged and SetBaseReportFields check for that before using
        /// it.
        /// </summary>
        private IProfitAndLossSpreadsheetDataViewModel PNLDataViewModel { get { return DataViewModel as IProfitAndLossSpreadsheetDataViewModel; } }

        public ProfitAndLossSpreadsheetView()
        {
            InitializeComponent();
            // Rows are styled as the grid loads them, so styling follows the current view model
            // settings each time a row is loaded.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            //Custom calculate Header
            BSTextFooter.Calc += BSTextFooter_Calc;
            // Each period footer and the total footer get their own small wrapper, which passes
            // that footer to GroupCalculation so the column it belongs to can be recovered.
            BSP1Footer.Calc += Period1_Calc;
            BSP2Footer.Calc += Period2_Calc;
            BSP3Footer.Calc += Period3_Calc;
            BSP4Footer.Calc += Period4_Calc;
            BSP5Footer.Calc += Period5_Calc;
            BSP6Footer.Calc += Period6_Calc;
            BSP7Footer.Calc += Period7_Calc;
            BSP8Footer.Calc += Period8_Calc;
            BSP9Footer.Calc += Period9_Calc;
            BSP10Footer.Calc += Period10_Calc;
            BSP11Footer.Calc += Period11_Calc;
            BSP12Footer.Calc += Period12_Calc;
            BSP13Footer.Calc += Period13_Calc;
            TotalFooter.Calc += Total_Calc;
        }
                
        /// <summary>
        /// Handle when each row is being loaded in the grid view
        /// to perform clever features:
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows bound to any other item type are left with default styling.
            var itemModel = e.Row.Item as RFProfitAndLossMultiPeriodSpreadsheetDataModel;
            if (itemModel != null)
            {
                // The helper decides from the view model settings whether this header or footer
                // row should be hidden; a hidden row returns before any line or gap is drawn for
                // it.
                if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(PNLDataViewModel, itemModel))
                {
                    e.Row.Visibility = Visibility.Collapsed;
                    return;
                }
                //Subtotal
                if (itemModel is ISubTotal)
                {
                    // The subtotal check runs before the level check, so a level-1 subtotal gets a
                    // subtotal line drawn for its level rather than a group gap.
                    StyleHelper.Instance.DrawSubTotalLine(e.Row, itemModel.Level);
                }
                //When Level1 (Ex: Income, Income2, Total Income) isn't in order together.
                //Should insert seperator (type1)
                else if (itemModel.Level == 1)
                {
                    StyleHelper.Instance.InsertGroupGap(e.Row);
                }
            }
        }

        /// <summary>
        /// This will be called right before the report data item being printed
        /// </summary>
        /// <param name="pe"></param>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            // Only detail items are examined; other printed item types pass through unchanged.
            if (pe.ReportDataItemType == ReportDataItemType.Detail)
            {
                var dataModel = pe.ReportDataItem as RFProfitAndLossMultiPeriodSpreadsheetDataModel;
                if (dataModel != null &&
                    ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(PNLDataViewModel, dataModel))
                {
                    // Collapsing the printed container hides the same rows the grid collapses in
                    // LoadingRow, so the print preview leaves out the same rows as the screen.
                    pe.Container.Visibility = Visibility.Collapsed;
                    return;
                }

                // The subtotal line is only drawn when the container is a Border; any other
                // container type is printed without it.
                if (pe.ReportDataItem is ISubTotal)
                {
                    var dataModelForSubtotal = pe.ReportDataItem as RFProfitAndLossMultiPeriodSpreadsheetDataModel;
                    var border = pe.Container as Border;
                    if (border != null)
                    {
                        StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(border, dataModelForSubtotal.Level);
                    }
                }
            }
        }

        /// <summary>
        /// Labels the text column of a group footer; the group's Name is read as a
        /// ProfitAndLossType, and any other type leaves CalculationOutput unset.
        /// </summary>
        private void BSTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.GrossProfit:
                    e.CalculationOutput = "Gross Profit";
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = "Operating Profit";
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = "Net Profit/(Loss)";
                    break;
            }
        }

        /// <summary>
        /// Period wrappers differ only in the footer they pass on; the sender argument from the
        /// event is not used.
        /// </summary>
        private void Period1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP1Footer, e);
        }
        private void Period2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP2Footer, e);
        }
        private void Period3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP3Footer, e);
        }
        private void Period4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP4Footer, e);
        }
        private void Period5_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP5Footer, e);
        }
        private void Period6_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP6Footer, e);
        }
        private void Period7_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP7Footer, e);
        }
        private void Period8_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP8Footer, e);
        }
        private void Period9_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP9Footer, e);
        }
        private void Period10_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP10Footer, e);
        }
        private void Period11_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP11Footer, e);
        }
        private void Period12_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP12Footer, e);
        }
        private void Period13_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP13Footer, e);
        }
        private void Total_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(TotalFooter, e);
        }

        /// <summary>
        /// Maps the footer to a column by reference comparison: BSP1Footer to BSP13Footer give
        /// indexes 0 to 12 and TotalFooter gives 13. For example BSP5Footer gives 4, so a gross
        /// profit group shows GrossProfitPerPeriods[4]. A sender matching none of them keeps index
        /// 0.
        /// </summary>
        private void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }
            // When the helper reports that this footer group is handled as hidden, no output is
            // written.
            if (ProfitAndLossHelper.AutoHandleHideFooterGroup(PNLDataViewModel, e)){
                return;
            }

            // The group's Name holds the ProfitAndLossType value that the grouping was built on.
            ProfitAndLossType groupType = (ProfitAndLossType)e.Group.Name;
            int columnIndex = 0;
            if (sender == BSP1Footer)
            {
                columnIndex = 0;
            }else if (sender == BSP2Footer)
            {
                columnIndex = 1;
            }else if (sender == BSP3Footer)
            {
                columnIndex = 2;
            }else if (sender == BSP4Footer)
            {
                columnIndex = 3;
            }else if (sender == BSP5Footer)
            {
                columnIndex = 4;
            }else if (sender == BSP6Footer)
            {
                columnIndex = 5;
            }else if (sender == BSP7Footer)
            {
                columnIndex = 6;
            }else if (sender == BSP8Footer)
            {
                columnIndex = 7;
            }else if (sender == BSP9Footer)
            {
                columnIndex = 8;
            }else if (sender == BSP10Footer)
            {
                columnIndex = 9;
            }else if (sender == BSP11Footer)
            {
                columnIndex = 10;
            }else if (sender == BSP12Footer)
            {
                columnIndex = 11;
            }else if (sender == BSP13Footer)
            {
                columnIndex = 12;
            }else if (sender == TotalFooter)
            {
                // Because the total column reads index 13, each per-period collection must reach
                // index 13: thirteen periods followed by the total.
                columnIndex = 13;
            }

            // Group types other than the three profit types leave CalculationOutput unset.
            switch (groupType)
            {
                case ProfitAndLossType.GrossProfit:
                    // A null period value is shown as a formatted zero, so empty periods display 0
                    // instead of blank.
                    e.CalculationOutput = (PNLDataViewModel.GrossProfitPerPeriods[columnIndex] ?? decimal.Zero).FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = (PNLDataViewModel.OperatingProfitPerPeriods[columnIndex] ?? decimal.Zero).FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = (PNLDataViewModel.NetProfitPerPeriods[columnIndex] ?? decimal.Zero).FormatCurrency(roundToWholeDollar);
                    break;
            }
        }

        /// <summary>
        /// Called when the view's data context changes and we need to wire up to the data model
        /// </summary>
        /// <param name="e"></param>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // Base handling runs first, so DataViewModel reflects the new data context before the
            // cast in PNLDataViewModel is tried.
            base.OnViewDataContextChanged(e);

            if (PNLDataViewModel != null)
            {
                // The rounding flag is only copied when filters change, not at subscription time.
                // Each data context change adds a further subscription to the view model now in
                // the context.
                PNLDataViewModel.DataFiltersChanged += (sender, fe) =>
                {
                    roundToWholeDollar = PNLDataViewModel.DataViewProperties.RoundToWholeDollar;
                };
            }
        }

        /// <summary>
        /// When we double click on an account, open it.
        /// </summary>
        /// <param name="drillDownArgs"></param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Both are filled by the helper's out parameters; if the view model is neither
            // spreadsheet type they stay at these defaults and the null check below ends the
            // method.
            RFProfitAndLossMultiPeriodSpreadsheetDataModel cellData = null;
            string propName = string.Empty;

            // The budget view model type is tested first. Budget spreadsheets accept only detail
            // accounts, while the plain spreadsheet also accepts header accounts.
            if(PNLDataViewModel is ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel)
            {
                if (!ProfitAndLossHelper.GetDrilldownCellDetails<RFProfitAndLossMultiPeriodSpreadsheetDataModel>(this, drillDownArgs, AcceptableType.DetailAccount, out propName, out cellData))
                {
                    return;
                }
            }else if(PNLDataViewModel is ProfitAndLossMultiPeriodSpreadsheetDataViewModel)
            {
                if(!ProfitAndLossHelper.GetDrilldownCellDetails<RFProfitAndLossMultiPeriodSpreadsheetDataModel>(this, drillDownArgs, AcceptableType.HeaderAccount | AcceptableType.DetailAccount, out propName, out cellData))
                    return;
            }

            // Subtotal rows never drill down, whichever column was clicked.
            if (cellData == null || cellData is ISubTotal)
            {
                return;
            }

            UIViewType showThisWindow = UIViewType.None;
            Type entityType = null;
            object[] windowParameters = null;
            switch (propName)
            {
                    // Clicking on the Account Name Column in the PnL Spreadsheet will open an Account
                case "PaddedAccountName":
                    // In the budget spreadsheet a header account's name opens nothing; in the
                    // plain spreadsheet header and detail names both open the account.
                    if(PNLDataViewModel is ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel)
                        if (cellData.IsHeader)
                            return;

                    showThisWindow = UIViewType.Account;
                    entityType = typeof(IAccount);
                    break;

                    // Clicking on a Month Column will show a Profit and Loss Budget for the Cell's Account
                case "Period1":
                case "Period2":
                case "Period3":
                case "Period4":
                case "Period5":
                case "Period6":
                case "Period7":
                case "Period8":
                case "Period9":
                case "Period10":
                case "Period11":
                case "Period12":
                case "Period13":
                case "TotalText":
                    // Header rows never drill down from a period or total column in either
                    // spreadsheet type.
                    if (cellData.IsHeader)
                        return;

                    if (PNLDataViewModel is ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel)
                    {
                        showThisWindow = UIViewType.ProfitAndLossBudgetSpreadsheet;
                        entityType = cellData.GetType();
                        // Only this year and next year map to a budget year; any other selected
                        // year type ends the drilldown without opening a window.
                        BudgetFinancialYear budgetFinancialYear = BudgetFinancialYear.ThisYear;
                        switch (PNLDataViewModel.SelectedFinancialYearType)
                        {
                            case FinancialYearTypes.ThisYear:
                                budgetFinancialYear = BudgetFinancialYear.ThisYear;
                                break;
                            case FinancialYearTypes.NextYear:
                                budgetFinancialYear = BudgetFinancialYear.NextYear;
                                break;
                            default:
                                return;
                        }

                        // The budget window receives a single dictionary wrapped in an object
                        // array, naming the sender view, the budget year and the income account
                        // type.
                        windowParameters = new object[] { 
                            new Dictionary<string, object> 
                                { 
                                    {"sender", "ProfitAndLossBudgetView"}, 
                                    {"BudgetFinancialYear", budgetFinancialYear}, 
                                    {"SystemAccountType", SystemAccountType.IncomeAccount}
                                   
                                } 
                        };
                    }
                    else if (PNLDataViewModel is ProfitAndLossMultiPeriodSpreadsheetDataViewModel)
                    {
                        // For last year the cell opens the account itself with profit and loss
                        // detail rather than a transaction search.
                        if (PNLDataViewModel.SelectedFinancialYearType == FinancialYearTypes.LastYear)
                        {
                            showThisWindow = UIViewType.Account;
                            entityType = typeof(IAccount);
                            windowParameters = new object[] { AccountDetailType.ProfitAndLoss };
                        }
                        else
                        {
                            showThisWindow = UIViewType.FindTransactions;
                            entityType = cellData.GetType();
                            var findTransactionSearchFilter = new FindTransactionsSearchFilter();
                            findTransactionSearchFilter.AccountID = cellData.Id;

                            // The end of the current financial year, moved forward one year when
                            // next year is selected; it bounds the two Period 13 options below.
                            DateTime endDateTime = RFDataViewModelFactory.CurrentFinancialYearEndDate;
                            if (PNLDataViewModel.SelectedFinancialYearType == FinancialYearTypes.NextYear)
                            {
                                endDateTime = endDateTime.AddYears(1);
                            }
                            // The date range follows the Period 13 option: ProfitAndLoss13 uses
                            // the view model's start and end dates, ProfitAndLossWith13 runs from
                            // the start date to the year end, and ProfitAndLossPtd13 covers only
                            // the year-end month, e.g. a 30 June year end gives 1 June to 30 June.
                            // Any other option leaves both dates unset on the filter.
                            switch (PNLDataViewModel.SelectedPeriod13Option)
                            {
                                case Period13Options.ProfitAndLoss13:
                                    findTransactionSearchFilter.FromDate = PNLDataViewModel.StartDate;
                                    findTransactionSearchFilter.ToDate = PNLDataViewModel.EndDate;
                                    break;
                                case Period13Options.ProfitAndLossWith13:
                                    findTransactionSearchFilter.FromDate = PNLDataViewModel.StartDate;
                                    findTransactionSearchFilter.ToDate = endDateTime;
                                    break;
                                case Period13Options.ProfitAndLossPtd13:
                                    findTransactionSearchFilter.FromDate = endDateTime.GetFirstDayOfThisMonth();
                                    findTransactionSearchFilter.ToDate = endDateTime;
                                    break;
                            }
                            // The search filter is passed with the balance-detail search type,
                            // restricting the search to the clicked account's Id.
                            windowParameters = new object[] { findTransactionSearchFilter, FindTransactionsType.BalanceDetail };
                        }
                    }
                    break;
                // Any other column is not a drilldown target, so nothing opens.
                default:
                    return;
            }
            // Every path reaching here has set a window type and entity type; the row's Id is
            // passed as the entity to open, in view-only mode.
            RFDataViewModelFactory.ShowUIWindow(showThisWindow, entityType, cellData.Id, EditMode.View, windowParameters);
		}

        /// <summary>
        /// Uses the same column, subtotal and header rules as OnReportDrilldown, so cells that look
        /// clickable are those that open a window. It does not repeat the year-type test, so a
        /// budget cell can be enabled and still open nothing.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFProfitAndLossMultiPeriodSpreadsheetDataModel;
            // Non spreadsheet rows and subtotal rows are never drillable; the subtotal flag is
            // read through the base profit and loss model.
            if (model == null || ((RFProfitAndLossBaseDataModel)model).IsSubTotal){
                return false;
            }

            switch (columnName)
            {
                //Account name
                case "PaddedAccountName":
                    // Header account names are disabled only in the budget spreadsheet, matching
                    // the early return in OnReportDrilldown.
                    if (PNLDataViewModel is ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel)
                        if (((RFAccountBaseDataModel) model).IsHeader)
                            return false;
                    return true;

                case "Period1":
                case "Period2":
                case "Period3":
                case "Period4":
                case "Period5":
                case "Period6":
                case "Period7":
                case "Period8":
                case "Period9":
                case "Period10":
                case "Period11":
                case "Period12":
                case "Period13":
                case "TotalText":
                    if (((RFAccountBaseDataModel)model).IsHeader)
                        return false;
                    return true;
                // Columns not listed, such as other text columns, are never drillable.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Nothing is set when the data view model is not a spreadsheet view model.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (PNLDataViewModel != null)
            {
                // The report's date range heading is built from the view model's dates together
                // with the Period 13 option and selected financial year.
                SetReportDateRangeField(PNLDataViewModel.StartDate, 
                                        PNLDataViewModel.EndDate, 
                                        PNLDataViewModel.SelectedPeriod13Option, 
                                        PNLDataViewModel.SelectedFinancialYear);

                // The Period 13 note is turned on for every option except plain ProfitAndLoss13.
                SetPeriod13Note(PNLDataViewModel.SelectedPeriod13Option != Period13Options.ProfitAndLoss13);
            }
        }

        /// <summary>
        /// Page separation before printing is handled entirely by the shared profit and loss
        /// helper.
        /// </summary>
        private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
        {
            ProfitAndLossHelper.OnPreSeparatePages(e);

        }
    }
}
