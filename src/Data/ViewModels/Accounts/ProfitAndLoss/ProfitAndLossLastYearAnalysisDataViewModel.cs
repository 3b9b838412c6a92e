/*
 * Builds the profit and loss comparison of a fiscal period range against the same range last year.
 * GetDataModels first makes sure the FROMDATE, TODATE and 13OPTION parameters exist and fetches
 * rows from RFDataViewModelFactory. It then computes current and last-year gross, operating and
 * net profit, adds group totals and summaries, formats the display strings, and drops the rows the
 * base treats as hidden headers or footers. The fiscal range filter is created lazily from the
 * stored parameters, and GetDataParameters afterwards writes the filter's range back into them.
 * FilterReport re-runs the display formatting after the base filtering, using the current Level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities.Reflection;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.General;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{

    public class ProfitAndLossLastYearAnalysisDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossLastYearAnalysisDataModel>
    {
        private ReportFiscalPeriodRangeFilter _DateFilter;
        private ProfitAndLossLastYearAnalysisFilterProperties _filterProperties = null;

        #region Private Properties

        /// <summary>
        /// Places today's month within the current financial year. The offset (today's month -
        /// LastFiscalMonth + 11) % 12 lies in 0..11 for months 1..12 and is added to the year's
        /// start date. With LastFiscalMonth 6, March gives (3 - 6 + 11) % 12 = 8, eight months
        /// after the start date; July gives 0, the start date itself.
        /// </summary>
        private DateTime CurrentMonthOfCurrentFinancialYear
        {
            get
            {
                DateTime currentFinancialYearStartDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;
                return currentFinancialYearStartDate.AddMonths((DateUtility.TodayForClient().Month - RFDataViewModelFactory.LastFiscalMonth + 11) % 12);
            }
        }


        /// <summary>
        /// The heading level whose header rows show balances. It comes from the LEVEL parameter and
        /// falls back to 4 when that parameter is absent.
        /// </summary>
        private int SelectedLevel
        {
            get { return GetReportParameter("LEVEL", 4); }
        }

        #endregion

        #region Public Properties

        public decimal LastYearGrossProfit { get; protected set; }

        public decimal LastYearOperatingProfit { get; protected set; }

        public decimal LastYearNetProfit { get; protected set; }


        #endregion

        #region Public Methods

        public ProfitAndLossLastYearAnalysisDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters) { bool presumeSampling = PresumeReportIsSampling; }

        /// <summary>
        /// All four display strings on each row are cleared first, so a row that fails the test
        /// below shows blanks instead of text left from an earlier pass. Each item is cast to
        /// RFProfitAndLossLastYearAnalysisDataModel, so the sequence must hold only that type.
        /// </summary>
        private void PresetModelBalances(IEnumerable models, int selectedLevel)
        {
            if (models == null) return;

            foreach (RFProfitAndLossLastYearAnalysisDataModel model in models)
            {
                model.ViewCurrentYearBalance = string.Empty;
                model.ViewLastYearBalance = string.Empty;
                model.ViewDifferenceAmount = string.Empty;
                model.ViewDifferencePercentage = string.Empty;

                // Non-header rows, subtotal rows and headers at the selected level get formatted
                // values. With selectedLevel 4, a level 2 header stays blank, while a level 4
                // header and any subtotal row show their balances.
                if (!model.IsHeader || model is RFProfitAndLossLastYearAnalysisSubTotalModel || model.Level == selectedLevel)
                {
                    model.ViewCurrentYearBalance = model.CurrentYearBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.ViewLastYearBalance = model.LastYearBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.ViewDifferenceAmount = model.DifferenceAmount.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.ViewDifferencePercentage = model.DifferencePercentage;
                }
            }
        }

        protected override ObservableCollection<RFProfitAndLossLastYearAnalysisDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A null collection, or any of the three keys missing, makes GetDataParameters rebuild
            // the parameters from the date filter, the period-13 option and the level. 13OPTION is
            // read straight from the collection below, so it must be present.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("13OPTION"))
                dataParameters = GetDataParameters();

            // The dates are read through GetReportParameter rather than from dataParameters. When
            // unset, they default to the current month of the financial year.
            var fromDate = GetReportParameter("FROMDATE", CurrentMonthOfCurrentFinancialYear);
            var toDate = GetReportParameter("TODATE", CurrentMonthOfCurrentFinancialYear);
            var period13Options = (Period13Options) dataParameters["13OPTION"];

            var models = new List<RFProfitAndLossLastYearAnalysisDataModel>(RFDataViewModelFactory.GetProfitAndLossLastYearAnalysisViewModels(fromDate, toDate, period13Options));

            // Profit totals are taken from the rows as loaded. Group totals and summaries are
            // added next, and balances are formatted only after those steps.
            CalculateProfit(models);
            CalculateGroupTotal<RFProfitAndLossLastYearAnalysisSubTotalModel>(models);

            LoadGroupSummaryList(models);
            PresetModelBalances(models, SelectedLevel);

            // Stepping i back after a removal re-checks the row that shifted into slot i, so that
            // row is not skipped.
            for (int i = 0; i < models.Count; i++)
            {
                if (IsHideHeaderOrFooter(models[i]))
                {
                    models.Remove(models[i]);
                    i--;
                }
            }

            return new ObservableCollection<RFProfitAndLossLastYearAnalysisDataModel>(models);

        }

        /// <summary>
        /// After the base filter pass, the display strings of the rows in DataCollectionView are
        /// recomputed. This uses the current Level, not the stored LEVEL parameter.
        /// </summary>
        public override void FilterReport()
        {
            base.FilterReport();
            PresetModelBalances(DataCollectionView, Level);
        }

        /// <summary>
        /// Sums current and last-year balances by account type over non-header rows; any other
        /// account type is ignored. Gross profit is income minus cost of sales, operating profit is
        /// gross minus expenses, and net profit is operating plus other income minus other expense.
        /// For example, 1000 income, 400 cost of sales, 300 expense, 50 other income and 20 other
        /// expense give 600, 300 and 330. The current-year results go to the inherited GrossProfit,
        /// OperatingProfit and NetProfit properties.
        /// </summary>
        private void CalculateProfit(IEnumerable<RFProfitAndLossLastYearAnalysisDataModel> models)
        {
            decimal totalRevenue = 0;
            decimal totalCostOfSales = 0;
            decimal totalExpense = 0;
            decimal totalOtherRevenue = 0;
            decimal totalOtherExpense = 0;

            decimal totalLastYearRevenue = 0;
            decimal totalLastYearCostOfSales = 0;
            decimal totalLastYearExpense = 0;
            decimal totalLastYearOtherRevenue = 0;
            decimal totalLastYearOtherExpense = 0;

            foreach (RFProfitAndLossLastYearAnalysisDataModel model in models.Where(model => !model.IsHeader))
            {
                switch (model.AccountType)
                {
                    case AccountType.Income:
                        totalRevenue += model.CurrentYearBalance;
                        totalLastYearRevenue += model.LastYearBalance;
                        break;
                    case AccountType.CostOfSales:
                        totalCostOfSales += model.CurrentYearBalance;
                        totalLastYearCostOfSales += model.LastYearBalance;
                        break;
                    case AccountType.Expense:
                        totalExpense += model.CurrentYearBalance;
                        totalLastYearExpense += model.LastYearBalance;
                        break;
                    case AccountType.OtherIncome:
                        totalOtherRevenue += model.CurrentYearBalance;
                        totalLastYearOtherRevenue += model.LastYearBalance;
                        break;
                    case AccountType.OtherExpense:
                        totalOtherExpense += model.CurrentYearBalance;
                        totalLastYearOtherExpense += model.LastYearBalance;
                        break;
                }
            }

            GrossProfit = totalRevenue - totalCostOfSales;
            OperatingProfit = GrossProfit - totalExpense;
            NetProfit = OperatingProfit + totalOtherRevenue - totalOtherExpense;

            LastYearGrossProfit = totalLastYearRevenue - totalLastYearCostOfSales;
            LastYearOperatingProfit = LastYearGrossProfit - totalLastYearExpense;
            LastYearNetProfit = LastYearOperatingProfit + totalLastYearOtherRevenue - totalLastYearOtherExpense;
        }

        /// <summary>
        /// Writes the filter's range, the selected period-13 option and the level into
        /// DataParameters and returns that collection. Reading StartDate may first create the date
        /// filter, which is seeded from the stored FROMDATE and TODATE before they are overwritten
        /// here.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);
            SetReportParameter("LEVEL", Level);
            return DataParameters;
        }

        /// <summary>
        /// Created once, seeded from the FROMDATE and TODATE parameters or from the current fiscal
        /// month, and then reused. StartDate, EndDate and DateRangeFilterView all read this one
        /// instance.
        /// </summary>
        public ReportFiscalPeriodRangeFilter FilterFiscalDateRange
        {
            get
            {
                if (_DateFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", CurrentMonthOfCurrentFinancialYear);
                    var toDate = GetReportParameter("TODATE", CurrentMonthOfCurrentFinancialYear);
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, false, fromDate, toDate, false, PresumeReportIsSampling);
                }

                return _DateFilter;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return FilterFiscalDateRange; }
        }

        public DateTime StartDate
        {
            get { return FilterFiscalDateRange.From; }
        }

        public DateTime EndDate
        {
            get { return FilterFiscalDateRange.To; }
        }


        /// <summary>
        /// Created lazily on the first read; every later read returns the same instance.
        /// </summary>
        public override IProfitAndLossReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new ProfitAndLossLastYearAnalysisFilterProperties();
                }
                return _filterProperties;
            }
        }


        #endregion
    }

    /// <summary>
    /// Adds no members of its own. It fixes the model type for the shared profit and loss filter
    /// properties and provides the interface that FilterPropertyProvider returns.
    /// </summary>
    [Serializable]
    public class ProfitAndLossLastYearAnalysisFilterProperties : ProfitAndLossFilterProperties<RFProfitAndLossLastYearAnalysisDataModel>, IProfitAndLossReportFilterProperties
    {
    }
}
