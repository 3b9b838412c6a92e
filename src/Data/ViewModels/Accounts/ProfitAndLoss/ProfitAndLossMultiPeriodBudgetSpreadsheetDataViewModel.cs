/*
 * Builds the view model for a multi-period budget profit-and-loss spreadsheet. Rows come from the
 * data model factory for the FROMDATE parameter. Each row's Total is summed over the selected
 * fiscal period range. Gross, operating and net profit are then computed per period and for the
 * whole range. Group totals and summaries are applied, display text is set, and hidden header and
 * footer rows are removed. The lazily built date filter supplies From and To, which DateUtility
 * maps to the StartPeriod and EndPeriod values that drive the summing and profit steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using FinancialYearTypes = VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.FinancialYearTypes;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    public class ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel
        : ProfitAndLossBaseDataViewModel<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel>,
          IProfitAndLossSpreadsheetDataViewModel
    {
        /// <summary>
        /// Created lazily by their property getters and then reused for the life of the view model.
        /// </summary>
        private IRibbonControl _profitAndLossFilterRibbonView;
        private ReportFiscalPeriodRangeFilter _DateFilter;
        private ProfitAndLossMultiPeriodBudgetSpreadsheetFilterProperties _filterProperties;

        /// <summary>
        /// Slots 0 to 12 hold per-period values for the selected range, and slot 13 holds the value
        /// for the whole range.
        /// </summary>
        public decimal?[] GrossProfitPerPeriods { get; protected set; }

        public decimal?[] OperatingProfitPerPeriods { get; protected set; }

        public decimal?[] NetProfitPerPeriods { get; protected set; }

        public ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // When the report is presumed to be sampling, the constructor returns early, so the
            // three profit arrays stay null.
            if (PresumeReportIsSampling)
            {
                return;
            }

            // Fourteen slots: thirteen periods at indices 0 to 12, plus the range total at index
            // 13.
            GrossProfitPerPeriods = new decimal?[14];
            OperatingProfitPerPeriods = new decimal?[14];
            NetProfitPerPeriods = new decimal?[14];
        }

        protected override ObservableCollection<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Without a FROMDATE entry, the parameters are rebuilt from the date filter. The
            // factory call below reads FROMDATE through GetReportParameter, which falls back to
            // the client's current date.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE"))
            {
                dataParameters = GetDataParameters();
            }

            var modelsList = new List<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel>(RFDataViewModelFactory.GetProfitAndLossMultiPeriodBudgetSpreadsheetViewModels(GetReportParameter("FROMDATE", DateUtility.TodayForClient())));

            // Order matters. SumTotal fills each row's Total, and CalculateTotalProfit reads it.
            // Formatting runs last so that it sees the group totals and summaries.
            SumTotal(modelsList);
            CalculateProfit(modelsList);
            CalculateTotalProfit(modelsList);
            CalculateGroupTotal<RFProfitAndLossMultiPeriodBudgetSpreadsheetSubTotalModel>(modelsList);
            LoadGroupSummaryList(modelsList);
            PreSetModelBalance(modelsList, Level);

            // Don't show Hide Header and footer
            for (int i = 0; i < modelsList.Count; i++)
            {
                // After a removal, i is stepped back so that the row that shifted into position i
                // is still checked.
                if (IsHideHeaderOrFooter(modelsList[i]))
                {
                    modelsList.Remove(modelsList[i]);
                    i--;
                }
            }

            return new ObservableCollection<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel>(modelsList);
        }

        public override void FilterReport()
        {
            base.FilterReport();
            // Display text is rebuilt from Periods and Total after the base filtering, over the
            // current collection view.
            PreSetModelBalance(DataCollectionView, Level);
        }

        private void SumTotal(IEnumerable<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel> models)
        {
            // StartPeriod and EndPeriod are 1-based, so they are shifted to array indices. For
            // example, periods 3 to 5 sum Periods[2], Periods[3] and Periods[4], and every other
            // period is ignored.
            int from = StartPeriod - 1;
            int to = EndPeriod - 1;

            foreach (var model in models)
            {
                decimal total = 0;
                for (int i = 0; i < model.Periods.Length; i++)
                {
                    if (from <= i && i <= to)
                    {
                        total += model.Periods[i];
                    }
                }

                model.Total = total;
            }
        }

        private void CalculateProfit(IEnumerable<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel> models)
        {
            var from = StartPeriod - 1;
            var to = EndPeriod - 1;

            // Only indices inside the selected range are written. Slots outside it keep their
            // earlier value, which is null on a fresh instance.
            for (var i = from; i <= to; i++)
            {
                // Header rows are skipped. Each sum covers only the rows of one account type, for
                // period i.
                var income = models.Where(a => !a.IsHeader && a.AccountType == AccountType.Income).Sum(a => a.Periods[i]);
                var cost = models.Where(a => !a.IsHeader && a.AccountType == AccountType.CostOfSales).Sum(a => a.Periods[i]);
                var expense = models.Where(a => !a.IsHeader && a.AccountType == AccountType.Expense).Sum(a => a.Periods[i]);
                var operatingIncomeTax = models.Where(a => !a.IsHeader && a.AccountType == AccountType.OtherIncome).Sum(a => a.Periods[i]);
                var operatingExpenseTax = models.Where(a => !a.IsHeader && a.AccountType == AccountType.OtherExpense).Sum(a => a.Periods[i]);

                // Worked example: income 1000, cost 400, expense 300, other income 50 and other
                // expense 20 give gross 600, operating 300 and net 330.
                GrossProfitPerPeriods[i] = income - cost;
                OperatingProfitPerPeriods[i] = GrossProfitPerPeriods[i] - expense;
                NetProfitPerPeriods[i] = OperatingProfitPerPeriods[i] + operatingIncomeTax - operatingExpenseTax;
            }
        }

        private void CalculateTotalProfit(IEnumerable<RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel> models)
        {
            // The same formulas as CalculateProfit, but applied to each row's Total, which
            // SumTotal already limited to the selected range.
            var income = models.Where(a => !a.IsHeader && a.AccountType == AccountType.Income).Sum(a => a.Total);
            var cost = models.Where(a => !a.IsHeader && a.AccountType == AccountType.CostOfSales).Sum(a => a.Total);
            var expense = models.Where(a => !a.IsHeader && a.AccountType == AccountType.Expense).Sum(a => a.Total);
            var operatingIncomeTax = models.Where(a => !a.IsHeader && a.AccountType == AccountType.OtherIncome).Sum(a => a.Total);
            var operatingExpenseTax = models.Where(a => !a.IsHeader && a.AccountType == AccountType.OtherExpense).Sum(a => a.Total);

            // Written to slot 13, the range-total slot next to the thirteen period slots.
            GrossProfitPerPeriods[13] = income - cost;
            OperatingProfitPerPeriods[13] = GrossProfitPerPeriods[13] - expense;
            NetProfitPerPeriods[13] = OperatingProfitPerPeriods[13] + operatingIncomeTax - operatingExpenseTax;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Copies the filter's From and To dates and the current Level into the shared
            // DataParameters collection, which is then returned. DateRangeFilterView must be a
            // ReportFiscalPeriodRangeFilter, or the cast throws.
            SetReportParameter("FROMDATE", ((ReportFiscalPeriodRangeFilter)DateRangeFilterView).From);
            SetReportParameter("TODATE", ((ReportFiscalPeriodRangeFilter)DateRangeFilterView).To);
            SetReportParameter("LEVEL", Level);

            return DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Built on first access with this view model as its owner.
                if (_profitAndLossFilterRibbonView == null)
                {
                    _profitAndLossFilterRibbonView = new ProfitAndLossFilterRibbonView(this, false);
                }

                return _profitAndLossFilterRibbonView;
            }
        }

        public override IRibbonControl DateRangeFilterView => DateFilter;

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // On first access, the filter is seeded from FROMDATE and TODATE, each defaulting
                // to the client's current date. Later parameter changes do not rebuild it.
                if (_DateFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.TodayForClient());
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, false, fromDate, toDate, PresumeReportIsSampling);
                }

                return _DateFilter;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return DateFilter.From;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return DateFilter.To;
            }
        }

        public int StartPeriod
        {
            get
            {
                // The financial year output is discarded. Only the period number, worked out from
                // the factory's last fiscal month and current financial year, is returned.
                int year, period;
                DateUtility.GetFinancialYearAndPeriod(StartDate,
                    false,
                    RFDataViewModelFactory.LastFiscalMonth,
                    RFDataViewModelFactory.CurrentFinancialYear,
                    out year, out period);
                return period;
            }
        }

        public int EndPeriod
        {
            get
            {
                int year, period;
                DateUtility.GetFinancialYearAndPeriod(EndDate,
                    false,
                    RFDataViewModelFactory.LastFiscalMonth,
                    RFDataViewModelFactory.CurrentFinancialYear,
                    out year, out period);

                return period;
            }
        }

        public FinancialYearTypes SelectedFinancialYearType => DateFilter.SelectedFinancialYearType;

        /// <summary>
        /// Always reports adjustment-only period 13 for this report, whatever is chosen elsewhere.
        /// </summary>
        Period13Options IProfitAndLossDataViewModel.SelectedPeriod13Option => Period13Options.OnlyShowAdjustmentInPeriod13;

        public int SelectedFinancialYear => DateFilter.SelectedFinancialYear;

        public override IProfitAndLossReportFilterProperties FilterPropertyProvider => MultiPeriodBudgetSpreadsheetFilterProperties;

        public ProfitAndLossMultiPeriodBudgetSpreadsheetFilterProperties MultiPeriodBudgetSpreadsheetFilterProperties
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new ProfitAndLossMultiPeriodBudgetSpreadsheetFilterProperties();
                }

                return _filterProperties;
            }
        }

        /// <summary>
        /// Takes a non-generic IEnumerable so that it can also format DataCollectionView. Every
        /// element is cast to the spreadsheet data model, so an element of any other type throws
        /// InvalidCastException.
        /// </summary>
        private void PreSetModelBalance(IEnumerable models, int selectedlevel)
        {
            foreach (RFProfitAndLossMultiPeriodBudgetSpreadsheetDataModel item in models)
            {
                item.Reset();
                // Every row is reset first. Only non-header rows, subtotal rows and headers at the
                // selected level get their text refilled, so other headers are left in their reset
                // state.
                if (!item.IsHeader || item is ISubTotal || item.Level == selectedlevel)
                {
                    // Periods indices 0 to 12 map to Period1 through Period13, rounded to whole
                    // dollars when the view option asks for it.
                    item.Period1 = item.Periods[0].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period2 = item.Periods[1].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period3 = item.Periods[2].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period4 = item.Periods[3].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period5 = item.Periods[4].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period6 = item.Periods[5].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period7 = item.Periods[6].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period8 = item.Periods[7].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period9 = item.Periods[8].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period10 = item.Periods[9].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period11 = item.Periods[10].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period12 = item.Periods[11].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.Period13 = item.Periods[12].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.TotalText = item.Total.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                }
            }
        }
    }
}
