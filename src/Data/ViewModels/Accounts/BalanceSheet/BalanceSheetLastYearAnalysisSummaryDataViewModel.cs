/*
 * Produces the balance-sheet comparison of this year's and last year's balances as of a chosen
 * month. The as-of month comes from the ASOFMONTH parameter, or from today's client date when that
 * parameter is absent or the report is a sample. GetDataModels fetches rows for that date and the
 * period-13 option, works out net assets for both years, appends subtotal rows and fills in the
 * display strings, in that order. GetDataParameters writes the current filter state back under the
 * same keys that GetDataModels reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    public class BalanceSheetLastYearAnalysisSummaryDataViewModel :
        BalanceSheetBaseDataViewModel<RFBalanceSheetLastYearAnalysisSummaryDataModel>
    {
        #region Private Fields

        private ReportAsOfMonthFilter _DateFilter;
        private BalanceSheetLastYearAnalysisSummaryReportDataViewProperties _RptDVProp;
        private BalanceSheetFilterRibbonView _BalanceSheetFilterRibbonView;

        #endregion

        /// <summary>
        /// A readonly field that only the constructor can replace; the date filter falls back to
        /// it.
        /// </summary>
        private readonly DateTime asOfMonth = DateUtility.TodayForClient();

        public BalanceSheetLastYearAnalysisSummaryDataViewModel(IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Sample reports keep today's date and ignore any passed parameters.
            if (PresumeReportIsSampling)
                return;

            if (dataParameters != null && dataParameters.ContainsKey("ASOFMONTH"))
                asOfMonth = GetReportParameter<DateTime>("ASOFMONTH");
        }

        protected override ObservableCollection<RFBalanceSheetLastYearAnalysisSummaryDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            // These keys are the ones GetDataParameters writes, so a refresh uses the filter's
            // current date and option.
            DateTime asOfDate = GetReportParameter<DateTime>("ASOFMONTH");
            Period13Options option13 = GetReportParameter<Period13Options>("13OPTION");

            List<RFBalanceSheetLastYearAnalysisSummaryDataModel> models =
                new List<RFBalanceSheetLastYearAnalysisSummaryDataModel>(RFDataViewModelFactory
                    .GetBalanceSheetLastYearAnalysisSummaryViewModels(asOfDate, option13));
            // Runs before subtotals are appended, so it searches only the fetched rows. Formatting
            // runs last so that the subtotal rows get display strings too.
            CalculateNetAssets(models);
            CalculateGroupTotal<RFBalanceSheetLastYearAnalysisSummarySubTotalDataModel>(models);

            PreSetModelBalance(models, Level);

            return new ObservableCollection<RFBalanceSheetLastYearAnalysisSummaryDataModel>(models);
        }

        public override IRibbonControl DateRangeFilterView => FilterAsOfMonth;
        
        public ReportAsOfMonthFilter FilterAsOfMonth
        {
            get
            {
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfMonthFilter(this);
                    // If the date is later cleared, the next access sets it back to asOfMonth, so
                    // AsOfDate is null only while the filter itself reports no value.
                    _DateFilter.InitialiseMonth(asOfMonth);
                }
                else if (!_DateFilter.AsOfDate.HasValue)
                {
                    _DateFilter.InitialiseMonth(asOfMonth);
                }

                return _DateFilter;
            }
        }

        public DateTime? AsOfDate => FilterAsOfMonth.AsOfDate;

        public decimal NetAssetsLastYearBalance { get; protected set; }

        /// <summary>
        /// Net assets are the level-1 asset header balance minus the level-1 liability header
        /// balance, for each year. Example: assets 500 and liabilities 200 this year give NetAssets
        /// 300. A missing header counts as 0, and if several headers match, only the first is used.
        /// </summary>
        private void CalculateNetAssets(IEnumerable<RFBalanceSheetLastYearAnalysisSummaryDataModel> models)
        {
            decimal assetsThisYear = 0;
            decimal assetsLastYear = 0;
            decimal liabilityThisYear = 0;
            decimal liabilityLastYear = 0;

            List<RFBalanceSheetLastYearAnalysisSummaryDataModel> mdls = models.ToList();

            List<RFBalanceSheetLastYearAnalysisSummaryDataModel> assets =
                mdls.Where(mdl => mdl.IsHeader &&
                                  mdl.Level == 1 &&
                                  mdl.AccountType == AccountType.Asset).ToList();
            if (assets.Any())
            {
                RFBalanceSheetLastYearAnalysisSummaryDataModel asset = assets.First();
                assetsThisYear = asset.ThisYearBalance;
                assetsLastYear = asset.LastYearBalance;
            }

            List<RFBalanceSheetLastYearAnalysisSummaryDataModel> liabilities =
                mdls.Where(mdl => mdl.IsHeader &&
                                  mdl.Level == 1 &&
                                  mdl.AccountType == AccountType.Liability).ToList();
            if (liabilities.Any())
            {
                RFBalanceSheetLastYearAnalysisSummaryDataModel liability = liabilities.First();
                liabilityThisYear = liability.ThisYearBalance;
                liabilityLastYear = liability.LastYearBalance;
            }

            NetAssets = assetsThisYear - liabilityThisYear;
            NetAssetsLastYearBalance = assetsLastYear - liabilityLastYear;
        }

        private BalanceSheetLastYearAnalysisSummaryReportDataViewProperties RptDVProp
        {
            get
            {
                // Lazily created. It also serves as FilterPropertyProvider, so the base Level
                // reads its LevelFilter.
                if (_RptDVProp == null)
                {
                    _RptDVProp = new BalanceSheetLastYearAnalysisSummaryReportDataViewProperties();
                }

                return _RptDVProp;
            }
        }
        
        public override IBalanceSheetReportFilterProperties FilterPropertyProvider
        {
            get { return RptDVProp; }
        }
        
        private BalanceSheetFilterRibbonView BalanceSheetFilterRibbonView
        {
            get
            {
                // Overrides the base ribbon view with its own lazily created instance. The
                // instance is still a BalanceSheetFilterRibbonView, so the base cast in
                // SelectedPeriod13Option holds.
                return _BalanceSheetFilterRibbonView ??
                       (_BalanceSheetFilterRibbonView = new BalanceSheetFilterRibbonView(this, true));
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView => BalanceSheetFilterRibbonView;

        public override RFDataParameterCollection GetDataParameters()
        {
            // AsOfDate may be null if the filter has no date.
            SetReportParameter("ASOFMONTH", AsOfDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);
            SetReportParameter("LEVEL", Level);

            return DataParameters;
        }

        /// <summary>
        /// Every row is first blanked. Values are then shown for detail rows, subtotal rows and
        /// headers at the selected level only. Example: with level 2 selected, level-2 headers show
        /// amounts and level-1 headers stay blank. Each item is cast to the summary model type, so
        /// any other element throws InvalidCastException.
        /// </summary>
        private void PreSetModelBalance(IEnumerable models, int selectedlevel)
        {
            foreach (RFBalanceSheetLastYearAnalysisSummaryDataModel model in models)
            {
                model.ViewThisYearBalance = string.Empty;
                model.ViewLastYearBalance = string.Empty;
                model.ViewAmountDifference = string.Empty;
                model.ViewPercentageDifference = string.Empty;

                bool isSubTotalModel = model is RFBalanceSheetLastYearAnalysisSummarySubTotalDataModel;
                if (!model.IsHeader || isSubTotalModel || model.Level == selectedlevel)
                {
                    model.ViewThisYearBalance = model.ThisYearBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.ViewLastYearBalance = model.LastYearBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.ViewAmountDifference = model.AmountDifference.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    // The percentage is copied as is, without currency formatting or rounding.
                    model.ViewPercentageDifference = model.PercentageDifference;
                }
            }
        }
    }

    /// <summary>
    /// The filter and level properties for this report, kept as a distinct type for the summary
    /// model.
    /// </summary>
    [Serializable]
    public class BalanceSheetLastYearAnalysisSummaryReportDataViewProperties : 
        BalanceSheetFilterProperties<RFBalanceSheetLastYearAnalysisSummaryDataModel>
    {
        public BalanceSheetLastYearAnalysisSummaryReportDataViewProperties()
        {
        }
    }
}
