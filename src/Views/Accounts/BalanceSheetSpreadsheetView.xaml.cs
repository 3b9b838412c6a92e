/*
 * Drives a WPF multi-period balance sheet spreadsheet report for both the plain and the budget
 * variant of its data view model. Row-loading and print hooks draw subtotal lines and group gaps
 * from each row's level and subtotal marker. Thirteen period footers share one calculation that
 * maps the footer to a zero-based period index and formats that period's net assets figure, using
 * a rounding flag cached when the data context changes. Drilldown and its enablement check apply
 * the same column and row rules, then open an account, budget or filtered transaction search
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;

using FilterViews = VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for BalanceSheetSpreadsheetView.xaml
    /// </summary>
    public partial class BalanceSheetSpreadsheetView : ReportView
    {
        /// <summary>
        /// Returns null when the data view model is not the balance sheet spreadsheet type;
        /// SetBaseReportFields checks for that, while the other members use the result directly.
        /// </summary>
        private IBalanceSheetSpreadsheetDataViewModel BSDataViewModel
        {
            get { return DataViewModel as IBalanceSheetSpreadsheetDataViewModel; }
        }

        /// <summary>
        /// Cached from the data view properties on each data context change and passed to currency
        /// formatting in the period footers, so footer totals follow the report's whole-dollar
        /// rounding option.
        /// </summary>
        private bool roundToWholeDollar;

        /// <summary>
        /// Every footer handler is attached once here. Each period handler passes its own footer as
        /// the sender, which is how GroupCalculation tells which of the thirteen period columns it
        /// is totalling.
        /// </summary>
        public BalanceSheetSpreadsheetView()
        {
            InitializeComponent();
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            BSTextFooter.Calc += new GroupFooterTextCalcEventHandler(BSTextFooter_Calc);
            BSP1Footer.Calc += new GroupFooterTextCalcEventHandler(Period1_Calc);
            BSP2Footer.Calc += new GroupFooterTextCalcEventHandler(Period2_Calc);
            BSP3Footer.Calc += new GroupFooterTextCalcEventHandler(Period3_Calc);
            BSP4Footer.Calc += new GroupFooterTextCalcEventHandler(Period4_Calc);
            BSP5Footer.Calc += new GroupFooterTextCalcEventHandler(Period5_Calc);
            BSP6Footer.Calc += new GroupFooterTextCalcEventHandler(Period6_Calc);
            BSP7Footer.Calc += new GroupFooterTextCalcEventHandler(Period7_Calc);
            BSP8Footer.Calc += new GroupFooterTextCalcEventHandler(Period8_Calc);
            BSP9Footer.Calc += new GroupFooterTextCalcEventHandler(Period9_Calc);
            BSP10Footer.Calc += new GroupFooterTextCalcEventHandler(Period10_Calc);
            BSP11Footer.Calc += new GroupFooterTextCalcEventHandler(Period11_Calc);
            BSP12Footer.Calc += new GroupFooterTextCalcEventHandler(Period12_Calc);
            BSP13Footer.Calc += new GroupFooterTextCalcEventHandler(Period13_Calc);
        }

        /// <summary>
        /// Styles grid rows as they are loaded. Subtotal rows get a subtotal line drawn at their
        /// level, and other level 1 rows get a gap inserted. Because the subtotal test comes first,
        /// a level 1 subtotal row gets the line but no gap. Items of any other type are left
        /// unstyled.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            RFBalanceSheetMultiPeriodSpreadsheetDataModel dataModel = e.Row.Item as RFBalanceSheetMultiPeriodSpreadsheetDataModel;

            if (dataModel != null)
            {
                if (dataModel is ISubTotal)
                {
                    StyleHelper.Instance.DrawSubTotalLine(e.Row, dataModel.Level);
                }
                else if (dataModel.Level == 1)
                {
                    // need to add a blank line before every top level account group header
                    StyleHelper.Instance.InsertGroupGap(e.Row);
                }
            }
        }

        /// <summary>
        /// Gives print preview template rows whose item is a subtotal the same subtotal border that
        /// ReportDataListView_LoadingRow draws on screen. Containers that are not a Border are
        /// skipped.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {


            if (pe.ReportDataItemType == ReportDataItemType.TemplateRow && pe.ReportDataItem is ISubTotal)
            {
                RFBalanceSheetMultiPeriodSpreadsheetDataModel dataModel = pe.ReportDataItem as RFBalanceSheetMultiPeriodSpreadsheetDataModel;
                Border border = pe.Container as Border;
                if (border != null)
                {
                    StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(border, dataModel.Level);
                }
            }
        }

        /// <summary>
        /// Fills the label cell of a group footer. The group name is cast to BalanceSheetType, and
        /// only the Assets group gets a label; footers of other groups keep whatever output they
        /// already had. A null group leaves the footer untouched.
        /// </summary>
        void BSTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            switch ((BalanceSheetType)e.Group.Name)
            {
                case BalanceSheetType.Assets:
                    {
                        e.CalculationOutput = "Net Assets";
                        break;
                    }
            }
        }

        /// <summary>
        /// The thirteen period handlers differ only in the footer they pass, so a new period column
        /// needs a handler, a subscription in the constructor and a branch in GroupCalculation.
        /// </summary>
        void Period1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP1Footer, e);
        }

        void Period2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP2Footer, e);
        }

        void Period3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP3Footer, e);
        }

        void Period4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP4Footer, e);
        }

        void Period5_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP5Footer, e);
        }

        void Period6_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP6Footer, e);
        }

        void Period7_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP7Footer, e);
        }

        void Period8_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP8Footer, e);
        }

        void Period9_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP9Footer, e);
        }

        void Period10_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP10Footer, e);
        }

        void Period11_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP11Footer, e);
        }

        void Period12_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP12Footer, e);
        }

        void Period13_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(BSP13Footer, e);
        }

        /// <summary>
        /// Computes a period footer's value. The sender is matched by reference against the period
        /// footers to get a zero-based index, so BSP1Footer gives 0 and BSP13Footer gives 12; a
        /// sender that matches none stays at index 0. Only the Assets group produces output, taken
        /// from the view model's net assets for that period.
        /// </summary>
        void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            var type = (BalanceSheetType)e.Group.Name;

            var periodIndex = 0;

            if (sender == BSP1Footer)
            {
                periodIndex = 0;
            }
            else if (sender == BSP2Footer)
            {
                periodIndex = 1;
            }
            else if (sender == BSP3Footer)
            {
                periodIndex = 2;
            }
            else if (sender == BSP4Footer)
            {
                periodIndex = 3;
            }
            else if (sender == BSP5Footer)
            {
                periodIndex = 4;
            }
            else if (sender == BSP6Footer)
            {
                periodIndex = 5;
            }
            else if (sender == BSP7Footer)
            {
                periodIndex = 6;
            }
            else if (sender == BSP8Footer)
            {
                periodIndex = 7;
            }
            else if (sender == BSP9Footer)
            {
                periodIndex = 8;
            }
            else if (sender == BSP10Footer)
            {
                periodIndex = 9;
            }
            else if (sender == BSP11Footer)
            {
                periodIndex = 10;
            }
            else if (sender == BSP12Footer)
            {
                periodIndex = 11;
            }
            else if (sender == BSP13Footer)
            {
                periodIndex = 12;
            }

            switch (type)
            {
                case BalanceSheetType.Assets:
                    {
                        // A null net assets entry is shown as zero: a missing value for period 5
                        // is formatted as decimal.Zero with the cached rounding flag rather than
                        // left blank.
                        e.CalculationOutput = (BSDataViewModel.NetAssetsPerPeriods[periodIndex] ?? decimal.Zero).FormatCurrency(roundToWholeDollar);
                        break;
                    }
            }
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // Refreshed on every data context change so that footers calculated afterwards use the
            // current report's rounding option.
            roundToWholeDollar = BSDataViewModel.DataViewProperties.RoundToWholeDollar;
        }

        /// <summary>
        /// Handles a click on a report cell. BalanceSheetHelper resolves the cell's column name and
        /// row model; the budget variant accepts only detail accounts and the plain variant accepts
        /// all rows, and an unresolved cell ends the drilldown. The column then picks the target
        /// window type, object type and arguments. Any case that cannot drill down returns before
        /// ShowUIWindow is reached.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            #region Init Local Variable

            // Local variable
            RFBalanceSheetMultiPeriodSpreadsheetDataModel selectedDataModel = null;
            string propertyName = string.Empty;

            if (BSDataViewModel is BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel)
            {
                if (BalanceSheetHelper.GetDrilldownCellDetails(this, drillDownArgs, AcceptableType.DetailAccount, out propertyName, out selectedDataModel) == false)
                    return;
            }
            else if (BSDataViewModel is BalanceSheetMultiPeriodSpreadsheetDataViewModel)
            {
                if (BalanceSheetHelper.GetDrilldownCellDetails(this, drillDownArgs, AcceptableType.All, out propertyName, out selectedDataModel) == false)
                    return;
            }


            UIViewType uiViewType = UIViewType.UIViewNone;
            Type selectedObjectType = null;
            object[] viewArgs = null;
            // ID starts as the row's id and changes only for subtotal rows in the account name
            // branch.
            int ID = selectedDataModel.Id;

            #endregion

            switch (propertyName)
            {
                case "PaddedAccountName":
                    {
                        #region Account Name Drilldown

                        // cannot drilldown on headers in budget view
                        if ((BSDataViewModel is BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel) && selectedDataModel.IsHeader)
                        {
                            return;
                        }
                        else
                        {
                            // Subtotal rows send the negated id to the account window, so a
                            // subtotal with id 42 opens with -42.
                            if (selectedDataModel is ISubTotal)
                            {
                                ID = ID * -1;
                            }

                            uiViewType = UIViewType.UIViewAccount;
                            selectedObjectType = typeof(IAccount);
                        }
                        #endregion
                        break;
                    }

                // In the budget variant, period cells go to the budget editor. In the plain
                // variant they go either to the account's year-to-date chart for last year or to a
                // transaction search limited to a date range.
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
                    {
                        #region Period Drilldown

                        // if subtotal row or the header row, don't drilldown, else drilldown
                        if (selectedDataModel is ISubTotal || selectedDataModel.IsHeader)
                        {
                            return;
                        }
                        else if (BSDataViewModel is BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel)
                        {
                            #region Budget Spreadsheet View, drilldown to budget edit

                            // drilldown to budget
                            uiViewType = UIViewType.UIViewBudget;
                            selectedObjectType = selectedDataModel.GetType();

                            BudgetFinancialYear financialYearType;

                            // Only this year's and next year's budgets are opened. Any other
                            // selected financial year type ends the drilldown without opening a
                            // window.
                            switch (BSDataViewModel.SelectedFinancialYearType)
                            {
                                case FilterViews.Common.FinancialYearTypes.ThisYear:
                                    {
                                        financialYearType = BudgetFinancialYear.ThisYear;
                                        break;
                                    }

                                case FilterViews.Common.FinancialYearTypes.NextYear:
                                    {
                                        financialYearType = BudgetFinancialYear.NextYear;
                                        break;
                                    }

                                default:
                                    {
                                        return;
                                    }
                            }

                            // The budget window receives its settings as a single dictionary
                            // argument that names the sending view, the budget year and the
                            // general ledger account type.
                            Dictionary<string, object> paramDict = new Dictionary<string, object>();
                            paramDict.Add("sender", "BalanceSheetBudgetAnalysisView");
                            paramDict.Add("BudgetFinancialYear", financialYearType);
                            paramDict.Add("SystemAccountType", SystemAccountType.GeneralLedger);

                            viewArgs = new object[] { paramDict };
                            #endregion
                        }
                        else if (BSDataViewModel is BalanceSheetMultiPeriodSpreadsheetDataViewModel)
                        {
                            #region Current Year Earnings
                            // Period cells of the default current earnings account do not drill
                            // down; IsCellDrilldownEnable disables the same cells.
                            if (RFDataViewModelFactory.DefaultCurrentEarningAccountId == selectedDataModel.Id)
                            {
                                return;
                            }
                            else if (BSDataViewModel.SelectedFinancialYearType == FilterViews.Common.FinancialYearTypes.LastYear)
                            {
                                // For last year, the account window opens on its year-to-date
                                // chart instead of a transaction search.
                                uiViewType = UIViewType.UIViewAccount;
                                selectedObjectType = typeof(IAccount);
                                viewArgs = new object[] { AccountDetailType.YTDChart };
                            }
                            else
                            {
                                uiViewType = UIViewType.SearchTransactionFiltered;
                                selectedObjectType = selectedDataModel.GetType();
                                FindTransactionsSearchFilter findTransactionsFilter = new FindTransactionsSearchFilter();
                                findTransactionsFilter.AccountID = selectedDataModel.Id;
                                // The financial year end moves one year forward for next year.
                                // Only the WholeYear and EndOfYear ranges below use it.
                                DateTime financialYearEnd = RFDataViewModelFactory.CurrentFinancialYearEndDate;

                                if (BSDataViewModel.SelectedFinancialYearType == FilterViews.Common.FinancialYearTypes.NextYear)
                                {
                                    financialYearEnd = financialYearEnd.AddYears(1);
                                }

                                // Sets the search date range from the period 13 option.
                                // RestatementPeriod uses the report's own start and end, WholeYear
                                // runs from the report start to the financial year end, and
                                // EndOfYear runs from the first day of the year-end month to the
                                // year end. Any other option leaves the filter dates unset.
                                switch (BSDataViewModel.SelectedPeriod13Option)
                                {
                                    case Period13Options.RestatementPeriod:
                                        {
                                            findTransactionsFilter.FromDate = BSDataViewModel.StartDate;
                                            findTransactionsFilter.ToDate = BSDataViewModel.EndDate;
                                            break;
                                        }
                                    case Period13Options.WholeYear:
                                        {
                                            findTransactionsFilter.FromDate = BSDataViewModel.StartDate;
                                            findTransactionsFilter.ToDate = financialYearEnd;
                                            break;
                                        }
                                    case Period13Options.EndOfYear:
                                        {
                                            findTransactionsFilter.FromDate = DateUtility.GetFirstDayOfThisMonth(financialYearEnd);
                                            findTransactionsFilter.ToDate = financialYearEnd;
                                            break;
                                        }
                                }

                                // The search window receives the filter together with the
                                // ReportDrilldown search type.
                                viewArgs = new object[] { findTransactionsFilter, FindTransactionsType.ReportDrilldown };

                            }
                            #endregion
                        }
                        #endregion
                        break;
                    }

                default:
                    {
                        return;
                    }
            }

            // Reached only after a case has chosen a target window. ID is the row id, negated for
            // subtotal account name drilldowns.
            RFDataViewModelFactory.ShowUIWindow(uiViewType, selectedObjectType, ID, EditMode.Edit, viewArgs);
        }

        /// <summary>
        /// Decides whether a cell is shown as drillable, using the row and column rules of
        /// OnReportDrilldown. Account name cells are drillable except budget headers. Period cells
        /// are drillable except subtotals, headers and, in the plain variant, the default current
        /// earnings account. Any other column or a row of another type returns false, so a rule
        /// change in one method needs the matching change in the other.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFBalanceSheetMultiPeriodSpreadsheetDataModel selectedDataModel = dataModel as RFBalanceSheetMultiPeriodSpreadsheetDataModel;

            if (selectedDataModel == null)
                return false;

            switch (columnName)
            {
                case "PaddedAccountName":
                    {
                        // cannot drilldown on headers in budget view
                        if ((BSDataViewModel is BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel) && selectedDataModel.IsHeader)
                        {
                            return false;
                        }
                        break;
                    }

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
                    {
                        // if subtotal row or the header row, don't drilldown, else drilldown
                        if (selectedDataModel is ISubTotal || selectedDataModel.IsHeader)
                        {
                            return false;
                        }
                        else if (BSDataViewModel is BalanceSheetMultiPeriodSpreadsheetDataViewModel && RFDataViewModelFactory.DefaultCurrentEarningAccountId == selectedDataModel.Id)
                        {
                            return false;
                        }
                        break;
                    }
                default:
                    {
                        return false;
                    }
            }
            return true;
        }

        /// <summary>
        /// Sets the report's date range from the view model and shows the period 13 note whenever
        /// the option is anything other than RestatementPeriod. Nothing is set until a balance
        /// sheet view model is bound.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (BSDataViewModel == null)
                return;

            SetReportDateRangeField(BSDataViewModel.StartDate, BSDataViewModel.EndDate);
            SetPeriod13Note(!(BSDataViewModel.SelectedPeriod13Option == Period13Options.RestatementPeriod));
        }
    }
}
