/*
 * Builds the year-to-date profit and loss report, where each row carries a selected-period balance
 * and a year-to-date balance. GetDataModels makes sure the date range and period-13 parameters
 * exist and fetches rows from RFDataViewModelFactory. It then totals income for both columns,
 * computes profit figures, adds group totals and summaries, and formats balances and
 * percentage-of-sales strings before dropping hidden header or footer rows. The sales totals are
 * kept on the view model and reused when FilterReport reformats rows, so a load must set them
 * before any formatting. The date filter is created lazily from the stored parameters and limited
 * to the current fiscal year, and GetDataParameters writes its range back.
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
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities.Reflection;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    public class ProfitAndLossYearToDateDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossYearToDateDataModel>
    {
        private ReportFiscalPeriodRangeFilter _DateFilter;
        private ProfitAndLossYearToDateFilterProperties _filterProperties = null;

        #region Public Properties

        /// <summary>
        /// Sum of selected-period balances over non-header income rows. Each row's selected-period
        /// percentage of sales is measured against this value.
        /// </summary>
        public decimal SelectedPeriodTotalSales { get; protected set; }

        /// <summary>
        /// Sum of year-to-date balances over non-header income rows, used as the base for each
        /// row's year-to-date percentage of sales.
        /// </summary>
        public decimal YearToDateTotalSales { get; protected set; }

        /// <summary>
        /// Calculated from selected-period balances. The inherited GrossProfit, OperatingProfit and
        /// NetProfit hold the figures calculated from year-to-date balances.
        /// </summary>
        public decimal SelectedPeriodGrossProfit { get; protected set; }

        public decimal SelectedPeriodOperatingProfit { get; protected set; }

        public decimal SelectedPeriodNetProfit { get; protected set; }

        #endregion

        #region Public Methods

        public ProfitAndLossYearToDateDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters) { bool presumeSampling = PresumeReportIsSampling; }

        protected override ObservableCollection<RFProfitAndLossYearToDateDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A null collection, or any missing key, makes GetDataParameters rebuild the
            // parameters from the date filter. 13OPTION is then read and cast directly, so it must
            // exist.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("13OPTION"))
                dataParameters = GetDataParameters();

            // Dates come through GetReportParameter and default to today's client date when unset.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.TodayForClient());
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var period13Options = (Period13Options)dataParameters["13OPTION"];

            var models = new List<RFProfitAndLossYearToDateDataModel>(RFDataViewModelFactory.GetProfitAndLossYearToDateViewModels(fromDate, toDate, period13Options));

            // Sales totals are computed first because PreSetModel divides by them. Profit and
            // group totals follow, and formatting runs last.
            CalculateTotalSales(models);
            CalculateProfit(models);
            CalculateGroupTotal<RFProfitAndLossYearToDateSubTotalModel>(models);

            LoadGroupSummaryList(models);
            PreSetModel(models,Level);

            // Decrementing i after a removal re-checks the row that moved into slot i.
            for (int i = 0; i < models.Count; i++)
            {
                if (IsHideHeaderOrFooter(models[i]) )
                {
                    models.Remove(models[i]);
                    i--;
                }
            }

            return new ObservableCollection<RFProfitAndLossYearToDateDataModel>(models);
        }



        /// <summary>
        /// Reformats the visible rows after base filtering, using the current Level. The percentage
        /// bases are the sales totals from the last GetDataModels call; they are not recalculated
        /// for the filtered rows.
        /// </summary>
        public override void FilterReport()
        {
            base.FilterReport();
            PreSetModel(DataCollectionView, Level);
        }

        /// <summary>
        /// Both totals are reset to zero first, so a reload does not add onto the previous totals.
        /// Only non-header income rows count: selected-period balances of 600 and 400 give
        /// SelectedPeriodTotalSales 1000, so a row of 250 later shows its percentage of 1000.
        /// </summary>
        private void CalculateTotalSales(IEnumerable<RFProfitAndLossYearToDateDataModel> models)
        {
            SelectedPeriodTotalSales = 0;
            YearToDateTotalSales = 0;

            foreach (RFProfitAndLossYearToDateDataModel model in models.Where(acct => !acct.IsHeader && acct.AccountType == AccountType.Income))
            {
                SelectedPeriodTotalSales += model.SelectedPeriodBalance;
                YearToDateTotalSales += model.YearToDateBalance;
            }
        }

        /// <summary>
        /// Headers are skipped, and any account type other than the five listed is ignored. The
        /// totalX locals accumulate YearToDateBalance and feed the inherited GrossProfit,
        /// OperatingProfit and NetProfit. The totalYearToDateX locals accumulate
        /// SelectedPeriodBalance and feed the SelectedPeriod properties. For example, year-to-date
        /// income 5000, cost of sales 2000, expense 1500, other income 100 and other expense 50
        /// give 3000, 1500 and 1550.
        /// </summary>
        private void CalculateProfit(IEnumerable<RFProfitAndLossYearToDateDataModel> models)
        {
            decimal totalRevenue = 0;
            decimal totalCostOfSales = 0;
            decimal totalExpense = 0;
            decimal totalOtherRevenue = 0;
            decimal totalOtherExpense = 0;

            decimal totalYearToDateRevenue = 0;
            decimal totalYearToDateCostOfSales = 0;
            decimal totalYearToDateExpense = 0;
            decimal totalYearToDateOtherRevenue = 0;
            decimal totalYearToDateOtherExpense = 0;


            foreach (RFProfitAndLossYearToDateDataModel model in models.Where(model => !model.IsHeader))
            {
                switch (model.AccountType)
                {
                    case AccountType.Income:
                        totalRevenue += model.YearToDateBalance;
                        totalYearToDateRevenue += model.SelectedPeriodBalance;
                        break;
                    case AccountType.CostOfSales:
                        totalCostOfSales += model.YearToDateBalance;
                        totalYearToDateCostOfSales += model.SelectedPeriodBalance;
                        break;
                    case AccountType.Expense:
                        totalExpense += model.YearToDateBalance;
                        totalYearToDateExpense += model.SelectedPeriodBalance;
                        break;
                    case AccountType.OtherIncome:
                        totalOtherRevenue += model.YearToDateBalance;
                        totalYearToDateOtherRevenue += model.SelectedPeriodBalance;
                        break;
                    case AccountType.OtherExpense:
                        totalOtherExpense += model.YearToDateBalance;
                        totalYearToDateOtherExpense += model.SelectedPeriodBalance;
                        break;
                }
            }

            GrossProfit = totalRevenue - totalCostOfSales;
            OperatingProfit = GrossProfit - totalExpense;
            NetProfit = OperatingProfit + totalOtherRevenue - totalOtherExpense;

            SelectedPeriodGrossProfit = totalYearToDateRevenue - totalYearToDateCostOfSales;
            SelectedPeriodOperatingProfit = SelectedPeriodGrossProfit - totalYearToDateExpense;
            SelectedPeriodNetProfit = SelectedPeriodOperatingProfit + totalYearToDateOtherRevenue - totalYearToDateOtherExpense;
        }

        /// <summary>
        /// Copies the date filter's range, the period-13 option and the level into DataParameters.
        /// Reading StartDate may first build the filter from the FROMDATE and TODATE values that
        /// are about to be replaced.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);
            SetReportParameter("LEVEL", Level);
            return DataParameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        /// <summary>
        /// Built once from the stored FROMDATE and TODATE, or from today when they are unset, and
        /// limited to the current fiscal year through DateRestrictions. StartDate, EndDate,
        /// FinancialYearType and DateRangeFilterView all read this instance.
        /// </summary>
        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.TodayForClient());
                    DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateFilter = new ReportFiscalPeriodRangeFilter(true, this, true, fromDate, toDate, PresumeReportIsSampling)
                                  {
                                      DateRestrictions = new[] {DateRestrictionType.CurrentFiscalYear}
                                  };
                }

                return _DateFilter;
            }
        }

        public DateTime StartDate
        {
            get { return DateFilter.From; }
        }

        public DateTime EndDate
        {
            get { return DateFilter.To; }
        }

        public FinancialYearTypes FinancialYearType
        {
            get { return DateFilter.SelectedFinancialYearType; }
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
                    _filterProperties = new ProfitAndLossYearToDateFilterProperties();
                }
                return _filterProperties;
            }
        }


        #endregion

        #region Private Methods
        /// <summary>
        /// Blanks all four display strings first, then fills them for non-header rows, subtotal
        /// rows and headers at the selected level; other headers stay blank. Each item is cast to
        /// RFProfitAndLossYearToDateDataModel, so the sequence must hold only that type.
        /// </summary>
        private void PreSetModel(IEnumerable models,int selectedlevel)
        {
            foreach (RFProfitAndLossYearToDateDataModel model in models)
            {
                model.ViewSelectedPeriodBalance = string.Empty;
                model.ViewSelectedPeriodPercentageOfSales = string.Empty;
                model.ViewYearToDateBalance = string.Empty;
                model.ViewYearToDatePercentageOfSales = string.Empty;


                bool isSubItem = model is RFProfitAndLossYearToDateSubTotalModel;

                // With selectedlevel 3, a level 3 header shows its balances and percentages, while
                // a level 1 header shows none.
                if (!model.IsHeader || isSubItem || model.Level == selectedlevel)
                {
                    model.ViewSelectedPeriodBalance = model.SelectedPeriodBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    // Percentages are relative to the totals from CalculateTotalSales, so those
                    // totals must be current before this runs.
                    model.ViewSelectedPeriodPercentageOfSales = CalculationUtility.CalcNormalPercentage(model.SelectedPeriodBalance, SelectedPeriodTotalSales);
                    model.ViewYearToDateBalance = model.YearToDateBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.ViewYearToDatePercentageOfSales = CalculationUtility.CalcNormalPercentage(model.YearToDateBalance, YearToDateTotalSales);
                }
            }        
        }
        #endregion
    }

    /// <summary>
    /// Serializable filter properties for this report. The constructor only calls the base, so all
    /// filter behaviour comes from ProfitAndLossFilterProperties.
    /// </summary>
    [Serializable]
    public class ProfitAndLossYearToDateFilterProperties : ProfitAndLossFilterProperties<RFProfitAndLossYearToDateDataModel>, IProfitAndLossReportFilterProperties
    {
        #region Constructor

        public ProfitAndLossYearToDateFilterProperties()
            : base()
        {
        }
        #endregion
    }
}
