/*
 * Builds the multi-period balance sheet spreadsheet for a from/to date range. Each row carries a
 * Periods array read at indexes 0 to 12, where index 12 is the closing period, and is formatted
 * into thirteen period strings. GetDataModels fills default parameters when FROMDATE or TODATE is
 * missing, fetches rows from the factory and removes historical balancing rows. It then flags
 * which rows have a balance in the chosen periods and computes per-period net assets, group totals
 * and formatted strings, in that order. StartPeriod and EndPeriod convert the lazily created date
 * filter's From and To into fiscal periods, which sets which Periods entries count.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    public class BalanceSheetMultiPeriodSpreadsheetDataViewModel : BalanceSheetBaseDataViewModel<RFBalanceSheetMultiPeriodSpreadsheetDataModel>,
                                                                   IBalanceSheetSpreadsheetDataViewModel
    {
        /// <summary>
        /// Has thirteen entries, one for each Periods index, and stays null when the model is
        /// constructed while PresumeReportIsSampling is true.
        /// </summary>
        public decimal?[] NetAssetsPerPeriods { get; protected set; }
        ReportFiscalPeriodRangeFilter _DateFilter;
        BalanceSheetMultiPeriodSpreadsheetFilterProperties _filterProperties;

        public BalanceSheetMultiPeriodSpreadsheetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            if(PresumeReportIsSampling == true)
            {
                return;
            }
            NetAssetsPerPeriods = new decimal?[13];
        }

        protected override ObservableCollection<RFBalanceSheetMultiPeriodSpreadsheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            //no filters selected use defaults
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                // Writes the filter views' values into the report parameters; the dates below are
                // then read through GetReportParameter, defaulting to today.
                dataParameters = GetDataParameters();
            }

            DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
            DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            var models = RFDataViewModelFactory.GetBalanceSheetMultiPeriodSpreadsheetViewModels(fromDate, toDate).ToList();
            RemoveHistoricalBalancing(models);
            // Converts 1-based fiscal periods into a zero-based window over Periods. For example,
            // StartPeriod 3 and EndPeriod 7 give skip 2 and take 5, covering indexes 2 to 6. If
            // EndPeriod is before StartPeriod, the take length is zero or less and the window is
            // empty.
            int skipIndex = StartPeriod - 1;
            int takeLength = (EndPeriod - StartPeriod) + 1;
            // Both checks the window plus the closing period at index 12, NormalMonths checks only
            // the window, and ClosingMonthOnly checks only index 12. Any other option value leaves
            // HasBalance untouched.
            switch (SelectedPeriod13Option)
            {
                case Period13Options.Both:
                    models.ForEach(m => m.HasBalance = m.Periods.Skip(skipIndex).Take(takeLength).Any(v => v != 0) || m.Periods[12] != 0);
                    break;
                case Period13Options.NormalMonths:
                    models.ForEach(m => m.HasBalance = m.Periods.Skip(skipIndex).Take(takeLength).Any(v => v != 0));
                    break;
                case Period13Options.ClosingMonthOnly:
                    models.ForEach(m => m.HasBalance = m.Periods[12] != 0);
                    break;
            }
            CalculateNetAssets(models);
            CalculateGroupTotal<RFBalanceSheetMultiPeriodSpreadsheetSubTotalModel>(models);

            // Passes the base Level property, unlike the single-date report, which reads the LEVEL
            // report parameter.
            PreSetModelBalance(models, this.Level);
            return new ObservableCollection<RFBalanceSheetMultiPeriodSpreadsheetDataModel>(models);
        }

        /// <summary>
        /// To calculate NetAssets by deducting Liability from Asset for each period
        /// </summary>
        /// <param name="models"></param>
        private void CalculateNetAssets(IEnumerable<RFBalanceSheetMultiPeriodSpreadsheetDataModel> models)
        {
            // For each index, sums that period's value over non-header Asset rows and non-header
            // Liability rows, then subtracts. For example, assets of 100 and 50 and a liability of
            // 30 at index 0 give 120 in slot 0. The models are enumerated twice per index.
            for (int i = 0; i < NetAssetsPerPeriods.Length; i++)
            {
                decimal ass = models.Where(a => a.IsHeader == false && a.AccountType == Huxley.API.Entities.AccountType.Asset)
                                    .Sum(a => a.Periods[i]);
                decimal lia = models.Where(a => a.IsHeader == false && a.AccountType == Huxley.API.Entities.AccountType.Liability)
                                    .Sum(a => a.Periods[i]);
                NetAssetsPerPeriods[i] = ass - lia;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // DateRangeFilterView returns DateFilter, so the as-cast yields the same lazily
            // created filter.
            this.SetReportParameter("FROMDATE", (this.DateRangeFilterView as ReportFiscalPeriodRangeFilter).From);
            this.SetReportParameter("TODATE", (this.DateRangeFilterView as ReportFiscalPeriodRangeFilter).To);
            // The ribbon cast throws InvalidCastException if PrimaryFiltersRibbonView is another
            // type.
            this.SetReportParameter("13OPTION", ((BalanceSheetFilterRibbonView)this.PrimaryFiltersRibbonView).SelectedPeriod13Option);
            this.SetReportParameter("LEVEL", Level);

            return DataParameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateFilter; }
        }

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    DateTime fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
                    DateTime toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
                    // Built once, with both dates defaulting to today and the AfterCurrentDate
                    // restriction applied.
                    _DateFilter = new ReportFiscalPeriodRangeFilter(true, this, true, fromDate, toDate, PresumeReportIsSampling);
                    _DateFilter.DateRestrictions = new DateRestrictionType[] { DateRestrictionType.AfterCurrentDate };
                }
                return _DateFilter;
            }
        }

        public DateTime StartDate { get { return DateFilter.From; } }
        public DateTime EndDate { get { return DateFilter.To; } }

        public int StartPeriod 
        {
            get
            {
                // Recomputed on every access from StartDate, using the factory's last fiscal month
                // and current financial year; the year output is discarded.
                int period, year;
                DateUtility.GetFinancialYearAndPeriod(StartDate, false, RFDataViewModelFactory.LastFiscalMonth,
                                                      RFDataViewModelFactory.CurrentFinancialYear, out year, out period);
                return period;
            }
        }

        public int EndPeriod
        {
            get
            {
                // Computed the same way as StartPeriod, but from EndDate.
                int period, year;
                DateUtility.GetFinancialYearAndPeriod(EndDate, false, RFDataViewModelFactory.LastFiscalMonth,
                                                      RFDataViewModelFactory.CurrentFinancialYear, out year, out period);
                return period;
            }
        }
        public override Period13Options SelectedPeriod13Option
        {
            get
            {
                // A stored 13OPTION takes precedence over the base value. The setter only writes
                // the base value, so once the parameter is stored, setting the property does not
                // change what the getter returns.
                if (DataParameters.ContainsKey("13OPTION"))
                {
                    return GetReportParameter<Period13Options>("13OPTION");
                }
                return base.SelectedPeriod13Option;
            }
            set
            {
                base.SelectedPeriod13Option = value;
            }
        }

        public FinancialYearTypes SelectedFinancialYearType
        { 
            get
            {
                return DateFilter.SelectedFinancialYearType;
            }
        }

        public int SelectedFinancialYear
        {
            get
            {
                return DateFilter.SelectedFinancialYear;
            }
        }

        public override IBalanceSheetReportFilterProperties FilterPropertyProvider
        {
            // Returns the same lazily created instance as MultiPeriodSpreadsheetFilterProperties.
            get { return MultiPeriodSpreadsheetFilterProperties; }
        }

        public BalanceSheetMultiPeriodSpreadsheetFilterProperties MultiPeriodSpreadsheetFilterProperties
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new BalanceSheetMultiPeriodSpreadsheetFilterProperties();
                }
                return _filterProperties;
            }
        }
        
        /// <summary>
        /// Preset balance according to expected level
        /// </summary>
        /// <param name="models"></param>
        /// <param name="selectedlevel"></param>
        private void PreSetModelBalance(IEnumerable models, int selectedlevel)
        {
            foreach (RFBalanceSheetMultiPeriodSpreadsheetDataModel model in models)
            {
                // Reset runs on each row before the test. Only non-headers, subtotals and headers
                // at the selected level get formatted period strings, so each such row needs at
                // least 13 Periods entries.
                model.Reset();
                if (!model.IsHeader || model is ISubTotal || model.Level == selectedlevel)
                {
                    model.Period1 = model.Periods[0].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period2 = model.Periods[1].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period3 = model.Periods[2].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period4 = model.Periods[3].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period5 = model.Periods[4].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period6 = model.Periods[5].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period7 = model.Periods[6].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period8 = model.Periods[7].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period9 = model.Periods[8].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period10 = model.Periods[9].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period11 = model.Periods[10].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period12 = model.Periods[11].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.Period13 = model.Periods[12].FormatCurrency(DataViewProperties.RoundToWholeDollar);
                }
            }
        }
    }

    /// <summary>
    /// Serializable closing of the generic filter properties over
    /// RFBalanceSheetMultiPeriodSpreadsheetDataModel.
    /// </summary>
    [Serializable]
    public class BalanceSheetMultiPeriodSpreadsheetFilterProperties : BalanceSheetFilterProperties<RFBalanceSheetMultiPeriodSpreadsheetDataModel>
    {
    }
}
