/*
 * Builds the rows of a profit and loss report that shows each account's selected-period, budgeted
 * and last-year balances, each also as a percentage of that column's income. GetDataModels fetches
 * rows for the filter's date range and 13-period option and sums income for each column. It then
 * works out gross, operating and net profit for all three columns, fills group totals and
 * summaries, writes the percentage strings, and drops rows that IsHideHeaderOrFooter marks.
 * FilterReport reruns only the percentage step over the filtered view, reusing the totals from the
 * last load. When today lies past the current financial year's end, the default date range is
 * pulled back inside that year.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Collections;
using VALNEVIK.Huxley.RF.API.Core.Dialogs;
using VALNEVIK.Huxley.RF.API.Core.DynamicFilters;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Preferences;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.ReportGenerator;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.Model;
using VALNEVIK.Huxley.UI.Model.FieldBoxes;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using Huxley.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    public class ProfitAndLossPercentSalesAnalysisDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossPercentSalesAnalysisDataModel>
    {
        #region Public Properties

        /// <summary>
        /// Profit figures for the budget and last-year columns, set by CalculateProfit; the
        /// selected-period figures use the inherited GrossProfit, OperatingProfit and NetProfit.
        /// </summary>
        public decimal BudgetedGrossProfit { get; protected set; }
        public decimal BudgetedOperatingProfit { get; protected set; }
        public decimal BudgetedNetProfit { get; protected set; }
        public decimal LastYearGrossProfit { get; protected set; }
        public decimal LastYearOperatingProfit { get; protected set; }
        public decimal LastYearNetProfit { get; protected set; }
        /// <summary>
        /// Income sums per column, set by CalculateTotalSales and used as percentage bases by
        /// PresetModelPercentages.
        /// </summary>
        public decimal SelectedPeriodTotalSales { get; protected set; }
        public decimal BudgetedTotalSales { get; protected set; }
        public decimal LastYearTotalSales { get; protected set; }

        #endregion

        /// <summary>
        /// Header level whose rows also receive percentages, taken from the LEVEL parameter and
        /// defaulting to 4 when it is absent.
        /// </summary>
        private int SelectedLevel
        {
            get
            {
                return this.GetReportParameter<int>("LEVEL", 4);
            }
        }

        #region Constructors

        public ProfitAndLossPercentSalesAnalysisDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool IsSampling = PresumeReportIsSampling;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Every percentage string is first blanked, so rows that fail the test below show empty
        /// cells instead of values left from an earlier run. Qualifying rows then get each column's
        /// share of its own income sum and two group comparisons: selected period against budget,
        /// and selected period against last year.
        /// </summary>
        private void PresetModelPercentages(IEnumerable models, int selectedLevel)
        {
            // A null view is allowed, so FilterReport can call this before any data has been
            // bound.
            if (models == null) return;
            foreach (RFProfitAndLossPercentSalesAnalysisDataModel model in models)
            {
                model.ViewSelectedPeriodPercentage = string.Empty;
                model.ViewBudgetedPercentage = string.Empty;
                model.ViewThisYearDifferencePercentage = string.Empty;
                model.ViewSelectedPeriodPercentage = string.Empty;
                model.ViewLastYearPercentage = string.Empty;
                model.ViewLastYearYearDifferencePercentage = string.Empty;

                bool isSubTotal = model is RFProfitAndLossPercentSalesAnalysisSubTotalModel;
                // Plain account rows, subtotal rows and header rows at the chosen level qualify;
                // other headers stay blank.
                if (!model.IsHeader || isSubTotal || model.Level == selectedLevel)
                {
                    model.ViewSelectedPeriodPercentage = CalculationUtility.CalcNormalPercentage(model.SelectedPeriodBalance, SelectedPeriodTotalSales);
                    model.ViewBudgetedPercentage = CalculationUtility.CalcNormalPercentage(model.Budgeted, BudgetedTotalSales);
                    model.ViewThisYearDifferencePercentage = CalculationUtility.CalcPercentageByGroup(model.SelectedPeriodBalance, SelectedPeriodTotalSales, model.Budgeted, BudgetedTotalSales);
                    model.ViewLastYearPercentage = CalculationUtility.CalcNormalPercentage(model.LastYearBalance, LastYearTotalSales);
                    model.ViewLastYearYearDifferencePercentage = CalculationUtility.CalcPercentageByGroup(model.SelectedPeriodBalance, SelectedPeriodTotalSales, model.LastYearBalance, LastYearTotalSales);
                }
            }
        }

        protected override ObservableCollection<RFProfitAndLossPercentSalesAnalysisDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Missing date or 13-period keys cause the parameters to be rebuilt from the filter's
            // current selection.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("13OPTION"))
            {
                dataParameters = GetDataParameters() as RFDataParameterCollection;
            }

            // Dates default to the client's today when no parameter has been set.
            var fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
            var toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var thirteenOption = (Period13Options) dataParameters["13OPTION"];

            var currentList = new List<RFProfitAndLossPercentSalesAnalysisDataModel>(
                RFDataViewModelFactory.GetProfitAndLossPercentSalesAnalysisViewModels(fromDate, toDate, thirteenOption));

            // Totals and profits are computed over the full fetched list, before hidden rows are
            // removed, so removed rows still count toward the income bases.
            CalculateTotalSales(currentList);
            CalculateProfit(currentList);
            this.CalculateGroupTotal<RFProfitAndLossPercentSalesAnalysisSubTotalModel>(currentList);
            LoadGroupSummaryList(currentList);
            // Percentages are written while every row is still present, using the income sums just
            // calculated.
            PresetModelPercentages(currentList, this.SelectedLevel);

            // Removing by index shifts the following rows down one place, so i is stepped back to
            // check the row that moved into the gap. With rows A, B, C and B hidden at i = 1, C
            // moves to index 1, i drops to 0, and the loop increment returns it to 1 to test C.
            for (int i = 0; i < currentList.Count; i++)
            {
                if (IsHideHeaderOrFooter(currentList[i]))
                {
                    currentList.Remove(currentList[i]);
                    i--;
                }
            }

            return new ObservableCollection<RFProfitAndLossPercentSalesAnalysisDataModel>(currentList);
        }

        /// <summary>
        /// After the base filtering, percentages are rewritten for the rows now in view. The income
        /// sums are not recalculated, so shares stay relative to the totals of the last full load.
        /// </summary>
        public override void FilterReport()
        {
            base.FilterReport();

            //recalculate percentages
            PresetModelPercentages((IEnumerable)DataCollectionView, this.SelectedLevel);
        }

        /// <summary>
        /// All three sums restart at zero on each load and include only non-header Income rows.
        /// </summary>
        private void CalculateTotalSales(IEnumerable<RFProfitAndLossPercentSalesAnalysisDataModel> models)
        {
            SelectedPeriodTotalSales = decimal.Zero;
            BudgetedTotalSales = decimal.Zero;
            LastYearTotalSales = decimal.Zero;
            foreach (var account in models.Where(acct => !acct.IsHeader && acct.AccountType == AccountType.Income))
            {
                SelectedPeriodTotalSales += account.SelectedPeriodBalance;
                BudgetedTotalSales += account.Budgeted;
                LastYearTotalSales += account.LastYearBalance;
            }
        }

        /// <summary>
        /// Accumulates five account classes for each of the three columns, skipping header rows and
        /// other account types. For example, budgeted income 12,000, cost of sales 5,000, expense
        /// 4,000, other income 300 and other expense 100 give a budgeted gross profit of 7,000,
        /// operating profit of 3,000 and net profit of 3,200.
        /// </summary>
        private void CalculateProfit(IEnumerable<RFProfitAndLossPercentSalesAnalysisDataModel> models)
        {
            decimal income = decimal.Zero;
            decimal cos = decimal.Zero;
            decimal expense = decimal.Zero;
            decimal otherIncome = decimal.Zero;
            decimal otherExpense = decimal.Zero;

            decimal budgetedIncome = decimal.Zero;
            decimal budgetedCos = decimal.Zero;
            decimal budgetedExpense = decimal.Zero;
            decimal budgetedOtherIncome = decimal.Zero;
            decimal budgetedOtherExpense = decimal.Zero;

            decimal lastYearIncome = decimal.Zero;
            decimal lastYearCos = decimal.Zero;
            decimal lastYearExpense = decimal.Zero;
            decimal lastYearOtherIncome = decimal.Zero;
            decimal lastYearOtherExpense = decimal.Zero;

            foreach (var model in models)
            {
                if (model.IsHeader)
                    continue;

                switch (model.AccountType)
                {
                    case AccountType.Income:
                        income += model.SelectedPeriodBalance;
                        lastYearIncome += model.LastYearBalance;
                        budgetedIncome += model.Budgeted;
                        break;

                    case AccountType.CostOfSales:
                        cos += model.SelectedPeriodBalance;
                        lastYearCos += model.LastYearBalance;
                        budgetedCos += model.Budgeted;
                        break;

                    case AccountType.Expense:
                        expense += model.SelectedPeriodBalance;
                        lastYearExpense += model.LastYearBalance;
                        budgetedExpense += model.Budgeted;
                        break;

                    case AccountType.OtherIncome:
                        otherIncome += model.SelectedPeriodBalance;
                        lastYearOtherIncome += model.LastYearBalance;
                        budgetedOtherIncome += model.Budgeted;
                        break;

                    case AccountType.OtherExpense:
                        otherExpense += model.SelectedPeriodBalance;
                        lastYearOtherExpense += model.LastYearBalance;
                        budgetedOtherExpense += model.Budgeted;
                        break;
                    default:
                        break;
                }
            }

            GrossProfit = income - cos;
            OperatingProfit = GrossProfit - expense;
            NetProfit = OperatingProfit + otherIncome - otherExpense;

            BudgetedGrossProfit = budgetedIncome - budgetedCos;
            BudgetedOperatingProfit = BudgetedGrossProfit - budgetedExpense;
            BudgetedNetProfit = BudgetedOperatingProfit + budgetedOtherIncome - budgetedOtherExpense;

            LastYearGrossProfit = lastYearIncome - lastYearCos;
            LastYearOperatingProfit = LastYearGrossProfit - lastYearExpense;
            LastYearNetProfit = LastYearOperatingProfit + lastYearOtherIncome - lastYearOtherExpense;
        }

        /// <summary>
        /// Calling this forces creation of the date filter through StartDate and EndDate, then
        /// stores the dates, 13-period option and Level as report parameters.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            this.SetReportParameter("FROMDATE", StartDate);
            this.SetReportParameter("TODATE", EndDate);
            this.SetReportParameter("13OPTION", SelectedPeriod13Option);
            this.SetReportParameter("LEVEL", Level);
            return DataParameters;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The ribbon view is created once on first request and cached in this field.
        /// </summary>
        private IRibbonControl _primaryFilterView;
        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView != null)
                    return _primaryFilterView;

                _primaryFilterView = new ProfitAndLossFilterRibbonView(this, true, false);
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Lazily built once; later changes to the parameters do not rebuild it.
        /// </summary>
        private ReportFiscalPeriodRangeFilter _dateFilter;
        public ReportFiscalPeriodRangeFilter FilterFiscalDateRange
        {
            get
            {
                if (_dateFilter == null)
                {
                    var today = DateUtility.TodayForClient();
                    // Past the end of the current financial year, today's month is mapped onto a
                    // month within that year. Adding 11 keeps the operand non-negative for any
                    // month from 1 to 12, giving an offset from 0 to 11. With LastFiscalMonth 6
                    // and today in August: (8 - 6 + 11) % 12 = 1, so the date becomes the year's
                    // start date plus one month. The day of month comes from the start date, not
                    // from today.
                    if (today.Date > RFDataViewModelFactory.CurrentFinancialYearEndDate.Date)
                    {
                        int monthAdjustment = (today.Month - RFDataViewModelFactory.LastFiscalMonth + 11) % 12;
                        today = RFDataViewModelFactory.CurrentFinancialYearStartDate.AddMonths(monthAdjustment);
                    }


                    // Stored report parameters win over the adjusted date; the adjusted date only
                    // fills in when a parameter is absent.
                    var defaultFromDate = this.GetReportParameter<DateTime>("FROMDATE", today);
                    var defaultToDate = this.GetReportParameter<DateTime>("TODATE", today);

                    _dateFilter = new ReportFiscalPeriodRangeFilter(this, false, defaultFromDate, defaultToDate,
                        false, this.PresumeReportIsSampling);
                }

                return _dateFilter;
            }
        }
        /// <summary>
        /// The ribbon shares this filter instance, so StartDate and EndDate follow whatever range
        /// is selected there.
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get { return this.FilterFiscalDateRange; }
        }

        public DateTime StartDate
        {
            get
            {
                return this.FilterFiscalDateRange.From;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this.FilterFiscalDateRange.To;
            }
        }

        /// <summary>
        /// Created on first access and reused for the life of the view model.
        /// </summary>
        private ProfitAndLossPercentSalesAnalysisFilterProperties _filterProperties;
        public override IProfitAndLossReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new ProfitAndLossPercentSalesAnalysisFilterProperties();
                }

                return _filterProperties;
            }
        }
        #endregion
    }
}
