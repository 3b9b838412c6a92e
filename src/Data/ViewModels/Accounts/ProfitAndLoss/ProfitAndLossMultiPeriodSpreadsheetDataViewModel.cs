/*
 * Builds a profit-and-loss spreadsheet that spreads account balances across thirteen fiscal
 * periods and adds a total column. GetDataModels loads rows for the FROMDATE–TODATE range, flags
 * rows that have non-zero values in the chosen periods, and sets each row's Total. It then fills
 * per-period and total gross, operating and net profit arrays, and builds group totals and summary
 * lists before formatting the text columns. The period 13 option decides whether period 13 is
 * added to the range, left out, or used alone. GetDataParameters writes the date filter, period 13
 * option and level into the report parameters, which StartPeriod, EndPeriod and
 * SelectedPeriod13Option read back.
 */
using VALNEVIK.Huxley.API.Enums;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.API.Entities;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
  public class ProfitAndLossMultiPeriodSpreadsheetDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossMultiPeriodSpreadsheetDataModel>, IProfitAndLossSpreadsheetDataViewModel
  {
    #region fields
    private ReportFiscalPeriodRangeFilter _DateFilter;
    private ProfitAndLossMultiPeriodSpreadsheetFilterProperties _filterProperties;
    #endregion
    /// <summary>
    /// Each profit array has 14 slots. Indexes 0 to 11 hold periods 1 to 12, index 12 holds period
    /// 13, and index 13 holds the whole-range figure from CalculateTotalProfit. Periods that are
    /// not calculated stay null.
    /// </summary>
    public decimal?[] GrossProfitPerPeriods { get;  protected set; }
    public decimal?[] OperatingProfitPerPeriods { get; protected set; }
    public decimal?[] NetProfitPerPeriods { get; protected set; }
    public ProfitAndLossMultiPeriodSpreadsheetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
        : base(context, dataParameters)
    {
      // In sampling mode the three profit arrays are not created and stay null.
      if (PresumeReportIsSampling == true) return;
      GrossProfitPerPeriods = new decimal?[14];
      OperatingProfitPerPeriods = new decimal?[14];
      NetProfitPerPeriods = new decimal?[14];
    }

    protected override ObservableCollection<RFProfitAndLossMultiPeriodSpreadsheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
    {
      // When either date key is missing, GetDataParameters first copies the filter's current
      // values into the report parameters, so the reads below find them.
      if (dataParameters == null || dataParameters.ContainsKey("FROMDATE") == false || dataParameters.ContainsKey("TODATE") == false) dataParameters = GetDataParameters();
      DateTime startDate = this.GetReportParameter("FROMDATE", DateUtility.TodayForClient());
      DateTime endDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());
      List<RFProfitAndLossMultiPeriodSpreadsheetDataModel> models = new List<RFProfitAndLossMultiPeriodSpreadsheetDataModel>(RFDataViewModelFactory.GetProfitAndLossMultiPeriodSpreadsheetViewModels(startDate, endDate));

      // Periods are 1-based and the array is 0-based. For example, StartPeriod 3 and EndPeriod 5
      // give skipIndex 2 and takeLength 3, so Periods[2] to Periods[4] are checked.
      var skipIndex = StartPeriod - 1;
      var takeLength = EndPeriod - StartPeriod + 1;
      // An option not listed below leaves HasBalanceValue as it was loaded.
      switch (SelectedPeriod13Option)
      {
        case Period13Options.CombinedPeriod13:
          models.ForEach(a => a.HasBalanceValue = a.Periods.Skip(skipIndex).Take(takeLength).Any(v => v != decimal.Zero) || a.Periods[12] != decimal.Zero);
          break;
        case Period13Options.ExcludePeriod13:
          models.ForEach(a => a.HasBalanceValue = a.Periods.Skip(skipIndex).Take(takeLength).Any(v => v != decimal.Zero));
          break;
        case Period13Options.Period13Only:
          models.ForEach(a => a.HasBalanceValue = a.Periods[12] != decimal.Zero);
          break;
        default:
          break;
      }
      // The order of these calls matters. CalculateTotalProfit sums the Total values that SumTotal
      // sets, and PreSetModelBalance formats figures only after the group totals exist.
      SumTotal(models);
      CalculateProfit(models);
      CalculateTotalProfit(models);
      CalculateGroupTotal<RFProfitAndLossMultiPeriodSpreadsheetSubTotalModel>(models);
      LoadGroupSummaryList(models);
      var level = GetReportParameter("LEVEL", 4);
      PreSetModelBalance(models, level);
      // Decrementing i after Remove keeps the next row from being skipped, because that row moves
      // into the removed slot.
      for (var i = 0; i < models.Count; i++)
      {
        if (IsHideHeaderOrFooter(models[i]) == true)
        {
          models.Remove(models[i]);
          i--;
        }
      }
      return new ObservableCollection<RFProfitAndLossMultiPeriodSpreadsheetDataModel>(models);
    }

    public override void FilterReport()
    {
      base.FilterReport();
      // After base filtering, the text columns are formatted again for the rows in
      // DataCollectionView, using the current Level.
      PreSetModelBalance(DataCollectionView, Level);
    }

    private void SumTotal(IEnumerable<RFProfitAndLossMultiPeriodSpreadsheetDataModel> models)
    {
      var startPeriodIndex = StartPeriod - 1;
      var endPeriodIndex = EndPeriod - 1;
      var period13Option = SelectedPeriod13Option;
      foreach (RFProfitAndLossMultiPeriodSpreadsheetDataModel m in models)
      {
        decimal value = decimal.Zero;
        if (period13Option != Period13Options.Period13Only)
        {
          for (var i = 0; i < m.Periods.Length; i++)
          {
            // Only indexes inside the selected range are added. For example, StartPeriod 2 and
            // EndPeriod 4 add Periods[1], Periods[2] and Periods[3].
            if (startPeriodIndex <= i && i <= endPeriodIndex) value += m.Periods[i];
          }
        }
        // Index 12 is period 13. CombinedPeriod13 adds it to the range sum, and Period13Only makes
        // it the whole Total because the loop above is skipped.
        if (period13Option != Period13Options.ExcludePeriod13) value += m.Periods[12];
        m.Total = value;
      }
    }

    private void CalculatePeriodProfit(IEnumerable<RFProfitAndLossMultiPeriodSpreadsheetDataModel> models, int period)
    {
      // Header rows are left out, so each sum comes only from non-header account rows of one
      // account type.
      decimal totalIncome = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.Income)).Sum(a => a.Periods[period]);
      decimal totalOtherIncome = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.OtherIncome)).Sum(a => a.Periods[period]);
      decimal totalCostOfSales = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.CostOfSales)).Sum(a => a.Periods[period]);
      decimal totalExpenses = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.Expense)).Sum(a => a.Periods[period]);
      decimal totalOtherExpenses = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.OtherExpense)).Sum(a => a.Periods[period]);
      // Gross profit is income minus cost of sales, operating profit is gross minus expenses, and
      // net profit is operating plus other income minus other expenses. For example, income 100,
      // cost 40, expenses 30, other income 5 and other expenses 10 give 60, 30 and 25.
      GrossProfitPerPeriods[period] = totalIncome - totalCostOfSales;
      OperatingProfitPerPeriods[period] = GrossProfitPerPeriods[period] - totalExpenses;
      NetProfitPerPeriods[period] = OperatingProfitPerPeriods[period]
                                                       + totalOtherIncome - totalOtherExpenses;
    }

    private void CalculateProfit(IEnumerable<RFProfitAndLossMultiPeriodSpreadsheetDataModel> models)
    {
      var startPeriodIndex = StartPeriod - 1;
      var endPeriodIndex = EndPeriod - 1;
      // Only periods in the selected range are calculated, plus period 13 unless it is excluded,
      // so the other slots of the arrays keep their earlier values.
      for (var i = startPeriodIndex; i <= endPeriodIndex; i++) CalculatePeriodProfit(models, i);
      if (SelectedPeriod13Option != Period13Options.ExcludePeriod13) CalculatePeriodProfit(models, 12);
    }
    private void CalculateTotalProfit(IEnumerable<RFProfitAndLossMultiPeriodSpreadsheetDataModel> models)
    {
      decimal totalIncome = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.Income)).Sum(a => a.Total);
      decimal totalOtherIncome = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.OtherIncome)).Sum(a => a.Total);
      decimal totalCostOfSales = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.CostOfSales)).Sum(a => a.Total);
      decimal totalExpenses = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.Expense)).Sum(a => a.Total);
      decimal totalOtherExpenses = models.Where(a => (a.IsHeader == false && a.AccountType == AccountType.OtherExpense)).Sum(a => a.Total);

      // Slot 13 holds the total column. It uses the same formula as each period, applied to each
      // row's Total instead of a single period.
      GrossProfitPerPeriods[13] = totalIncome - totalCostOfSales;
      OperatingProfitPerPeriods[13] = GrossProfitPerPeriods[13] - totalExpenses;
      NetProfitPerPeriods[13] = OperatingProfitPerPeriods[13]
                                                       + totalOtherIncome - totalOtherExpenses;
    }

    #region filterView Helper

    public override RFDataParameterCollection GetDataParameters()
    {
      // The From and To values and the selected period 13 option are stored under the keys that
      // GetDataModels, the date properties and SelectedPeriod13Option read.
      SetReportParameter("FROMDATE", (DateRangeFilterView as ReportFiscalPeriodRangeFilter).From);
      SetReportParameter("TODATE", (DateRangeFilterView as ReportFiscalPeriodRangeFilter).To);
      SetReportParameter("13OPTION", (PrimaryFiltersRibbonView as ProfitAndLossFilterRibbonView).SelectedPeriod13Option);
      SetReportParameter("LEVEL", Level);
      return DataParameters;
    }
    #endregion
    public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
    {
      get { return DateFilter; }
    }

    public ReportFiscalPeriodRangeFilter DateFilter
    {
      get
      {
        // The filter is built once. It is seeded from the stored dates, or today's client date if
        // none are stored, and is limited to the account-ending fiscal year restriction.
        if (_DateFilter == null)
        {
          DateTime startDate = this.GetReportParameter("FROMDATE", DateUtility.TodayForClient());
          DateTime endDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());
          _DateFilter = new ReportFiscalPeriodRangeFilter(true, this, true, startDate, endDate, PresumeReportIsSampling);
          _DateFilter.DateRestrictions = new DateRestrictionType[] { DateRestrictionType.AccountEndingFiscalYear };
        }
        return _DateFilter;
      }
    }
    /// <summary>
    /// The stored parameter takes priority. The filter's own From and To values are used only when
    /// no parameter is set.
    /// </summary>
    public DateTime StartDate { get { return GetReportParameter("FROMDATE", DateFilter.From); } }
    public DateTime EndDate { get { return GetReportParameter("TODATE", DateFilter.To); } }
    /// <summary>
    /// Each read converts the date into a fiscal period using the factory's last fiscal month and
    /// current financial year. The financial year output is discarded and only the period number is
    /// returned.
    /// </summary>
    public int StartPeriod { get { DateUtility.GetFinancialYearAndPeriod(StartDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out int financialYear, out int period); return period; } }
    public int EndPeriod { get { DateUtility.GetFinancialYearAndPeriod(EndDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out int financialYear, out int period); return period; } }
    public FinancialYearTypes SelectedFinancialYearType { get { return DateFilter.SelectedFinancialYearType; } }
    public int SelectedFinancialYear { get { return DateFilter.SelectedFinancialYear; } }
    public override Period13Options SelectedPeriod13Option
    {
      get
      {
        // A stored 13OPTION parameter overrides the base class choice, so the option used during
        // loading matches the one written by GetDataParameters.
        return DataParameters.ContainsKey("13OPTION") ? GetReportParameter<Period13Options>("13OPTION") : base.SelectedPeriod13Option;
      }
    }

    public override IProfitAndLossReportFilterProperties FilterPropertyProvider
    {
      get { return MultiPeriodSpreadsheetFilterProperties; }
    }

    public ProfitAndLossMultiPeriodSpreadsheetFilterProperties MultiPeriodSpreadsheetFilterProperties
    {
      get
      {
        // The filter properties object is created on first access and the same instance is reused
        // afterward.
        if (_filterProperties == null)
        {
          _filterProperties = new ProfitAndLossMultiPeriodSpreadsheetFilterProperties();
        }

        return _filterProperties;
      }
    }

    private void PreSetModelBalance(IEnumerable models, int selectedlevel)
    {
      foreach (RFProfitAndLossMultiPeriodSpreadsheetDataModel model in models)
      {
        model.Reset();
        // Every row is reset first. Non-header rows, subtotal rows, and header rows at the
        // selected level then get formatted period text, while other header rows keep the reset
        // state.
        if (model.IsHeader == false || model is ISubTotal || model.Level == selectedlevel)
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
          // TotalText shows the Total that SumTotal calculated, formatted with the same
          // whole-dollar rounding setting as the period columns.
          model.TotalText = model.Total.FormatCurrency(DataViewProperties.RoundToWholeDollar);
        }
      }
    }
  }
}
