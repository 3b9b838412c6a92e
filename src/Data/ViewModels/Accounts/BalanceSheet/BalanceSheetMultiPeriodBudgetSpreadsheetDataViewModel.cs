/*
 * Builds the rows of a balance sheet spreadsheet with thirteen period columns. GetDataModels loads
 * account models for the start date and marks those with a nonzero balance inside the selected
 * period range. It then computes net assets per period, adds group subtotals, and writes each
 * period's opening-plus-movement balance as formatted text. The period range comes from a fiscal
 * period filter built lazily from the stored FROMDATE and TODATE parameters, and GetDataParameters
 * copies the filters' current values back into those parameters.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
    using VALNEVIK.Huxley.UI.API.Base;
    using VALNEVIK.Huxley.Utilities;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;


    public class BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel : BalanceSheetBaseDataViewModel<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel>, IBalanceSheetSpreadsheetDataViewModel
    {
        /// <summary>
        /// Holds one net-asset figure per period, indexed 0 to 12; it stays null when the report is
        /// sampling, because the constructor returns before allocating it.
        /// </summary>
        public decimal?[] NetAssetsPerPeriods { get; protected set; }

        private IRibbonControl _balanceSheetFilterRibbonView;
        /// <summary>
        /// Created on first read of DateFilter and reused after that.
        /// </summary>
        private ReportFiscalPeriodRangeFilter _DateFilter;
        private BalanceSheetMultiPeriodBudgetSpreadsheetFilterProperties _filterProperties;

        public BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            if (PresumeReportIsSampling)
            {
                return;
            }

            // There are thirteen slots, one per period, matching the Periods[0] to Periods[12]
            // reads below.
            NetAssetsPerPeriods = new decimal?[13];
        }

        protected override ObservableCollection<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If no parameters are given, or FROMDATE is missing, the current filter values are
            // written into the report parameters first; the load then reads FROMDATE, falling back
            // to today's date for the client.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE"))
            {
                dataParameters = GetDataParameters();
            }

            // Only the from-date goes to the factory; the period range used for HasBalance comes
            // from the date filter.
            var models = new List<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel>(
                RFDataViewModelFactory.GetBalanceSheetMultiPeriodBudgetSpreadsheetViewModels(
                 this.GetReportParameter("FROMDATE", DateUtility.TodayForClient())));

            // Turns the 1-based fiscal periods into a zero-based slice: with StartPeriod 3 and
            // EndPeriod 5, skipIndex is 2 and takeLength is 3, so Periods[2] to Periods[4] are
            // checked.
            var skipIndex = StartPeriod - 1;
            var takeLength = EndPeriod - StartPeriod + 1;

            models.ForEach(a =>
            {
                // A row has a balance if the opening balance plus any period value in the slice is
                // nonzero. If EndPeriod is before StartPeriod, takeLength is zero or negative,
                // Take yields nothing, and HasBalance is false.
                a.HasBalance = a.Periods.Skip(skipIndex).Take(takeLength).Any(v => a.OpeningBalance + v != 0);
            });
            
            // calculate net assets 
            CalculateNetAssets(models);

            // calculate group-subtotals and total-subtotals
            CalculateGroupTotal<RFBalanceSheetMultiPeriodBudgetSpreadsheetSubTotalModel>(models);

            // preset account models with opening balance plus the balance of each period
            this.PreSetModelBalance(models, this.Level);

            return new ObservableCollection<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel>(models);
        }

        /// <summary>
        /// Calculates net assets per period: the balances of the asset accounts less the balances of the liability accounts.
        /// </summary>
        private void CalculateNetAssets(IEnumerable<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel> models)
        {                        
            // This relies on NetAssetsPerPeriods from the constructor and on every model having at
            // least thirteen Periods entries. Header rows are left out of both sums. Example: an
            // asset with opening 100 and Periods[i] 20 adds 120, a liability with opening 50 and
            // Periods[i] -10 adds 40, so net assets for i are 80.
            for (var i = 0; i < NetAssetsPerPeriods.Length; i++)
            {
                var assets = models
                    .Where(a => !a.IsHeader && a.AccountType == AccountType.Asset)
                    .Sum(a => a.OpeningBalance + a.Periods[i]);

                var liabilities = models
                    .Where(a => !a.IsHeader && a.AccountType == AccountType.Liability)
                    .Sum(a => a.OpeningBalance + a.Periods[i]);

                NetAssetsPerPeriods[i] = assets - liabilities;

            }            
        }
                       

        /// <summary>
        /// The casts require the date filter to be a ReportFiscalPeriodRangeFilter and the ribbon
        /// view a BalanceSheetFilterRibbonView, which is what this class's getters create. On first
        /// use, reading the date filter builds it from the existing FROMDATE and TODATE, so those
        /// values are written straight back.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
           
            this.SetReportParameter("FROMDATE", ((ReportFiscalPeriodRangeFilter)this.DateRangeFilterView).From);
            this.SetReportParameter("TODATE", ((ReportFiscalPeriodRangeFilter)this.DateRangeFilterView).To);
            this.SetReportParameter("13OPTION", ((BalanceSheetFilterRibbonView)this.PrimaryFiltersRibbonView).SelectedPeriod13Option);
            this.SetReportParameter("LEVEL", Level);

            return this.DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Built once on first access and cached, so the same ribbon view and its
                // selections persist across refreshes.
                if (this._balanceSheetFilterRibbonView == null)
                {
                    this._balanceSheetFilterRibbonView = new BalanceSheetFilterRibbonView(this, false);
                }
                return this._balanceSheetFilterRibbonView;
            }
        }


        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateFilter;
            }
        }


        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // The filter is seeded once from the stored FROMDATE and TODATE, each defaulting
                // to today for the client; later parameter changes do not rebuild it.
                if (this._DateFilter == null)
                {
                    DateTime fromDate = this.GetReportParameter("FROMDATE", DateUtility.TodayForClient());
                    DateTime toDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

                    this._DateFilter = new ReportFiscalPeriodRangeFilter(this, false, fromDate, toDate, this.PresumeReportIsSampling);
                }
                return this._DateFilter;
            }
        }


        public DateTime StartDate
        {
            get { return this.DateFilter.From; }
        }

        public DateTime EndDate
        {
            get { return this.DateFilter.To; }
        }


        /// <summary>
        /// Recomputed on each read: StartDate is mapped to its fiscal period using the factory's
        /// last fiscal month and current financial year, and only the period number is kept.
        /// </summary>
        public int StartPeriod
        {
            get
            {
                // for the 13th period -- no, the report is not interested in 13th period 
                DateUtility.GetFinancialYearAndPeriod(StartDate, false, (short)RFDataViewModelFactory.LastFiscalMonth, (short)RFDataViewModelFactory.CurrentFinancialYear, out _, out var startPeriod);

                return startPeriod;
            }
        }

        /// <summary>
        /// Does the same as StartPeriod but for EndDate; together the two bound the slice used to
        /// set HasBalance.
        /// </summary>
        public int EndPeriod
        {
            get
            {
                // for the 13th period -- no, the report is not interested in 13th period 
                DateUtility.GetFinancialYearAndPeriod(EndDate, false, (short)RFDataViewModelFactory.LastFiscalMonth, (short)RFDataViewModelFactory.CurrentFinancialYear, out _, out var endPeriod);

                return endPeriod;
            }
        }


        public FinancialYearTypes SelectedFinancialYearType
        {
            get { return this.DateFilter.SelectedFinancialYearType; }
        }

        public int SelectedFinancialYear
        {
            get { return this.DateFilter.SelectedFinancialYear; }
        }

        /// <summary>
        /// Through the interface this always reports WithoutPeriod13 and ignores assignments.
        /// GetDataParameters instead reads the option from the ribbon view.
        /// </summary>
        Period13Options IBalanceSheetDataViewModel.SelectedPeriod13Option
        {
            get
            {
                return Period13Options.WithoutPeriod13;
            }
            set
            {
                // Do nothing.
            }
        }


        /// <summary>
        /// Gets an object that controls filter data for the report.
        /// </summary>
        public override IBalanceSheetReportFilterProperties FilterPropertyProvider
        {
            // Returns the same lazily created object as
            // MultiPeriodBudgetSpreadsheetFilterProperties, so both properties share one instance.
            get { return this.MultiPeriodBudgetSpreadsheetFilterProperties; }
        }

        /// <summary>
        /// Gets an object that specifically controls filtering of Balance Sheet report data.
        /// </summary>
        public BalanceSheetMultiPeriodBudgetSpreadsheetFilterProperties MultiPeriodBudgetSpreadsheetFilterProperties
        {
            get
            {
                if (this._filterProperties == null)
                {
                    this._filterProperties = new BalanceSheetMultiPeriodBudgetSpreadsheetFilterProperties();
                }
                return this._filterProperties;
            }
        }

        /// <summary>
        /// Resets each model, then fills its thirteen period texts with the opening balance plus
        /// that period's value, formatted with the whole-dollar rounding setting. For example,
        /// opening 1000 and Periods[4] 250 give Period5 formatted from 1250. Each item is cast to
        /// the spreadsheet model type, so an item of any other type throws.
        /// </summary>
        private void PreSetModelBalance(System.Collections.IEnumerable models, int selectedlevel)
        {
            foreach (RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel model in models)
            {
                model.Reset();

                // Non-header rows and subtotal rows always get figures; other headers get them
                // only at the selected level, and the rest keep their reset state.
                if (!model.IsHeader || model is ISubTotal || model.Level == selectedlevel)
                {
                    var roundToWholeDollar = this.DataViewProperties.RoundToWholeDollar;

                    model.Period1 = (model.OpeningBalance + model.Periods[0]).FormatCurrency(roundToWholeDollar);
                    model.Period2 = (model.OpeningBalance + model.Periods[1]).FormatCurrency(roundToWholeDollar);
                    model.Period3 = (model.OpeningBalance + model.Periods[2]).FormatCurrency(roundToWholeDollar);
                    model.Period4 = (model.OpeningBalance + model.Periods[3]).FormatCurrency(roundToWholeDollar);
                    model.Period5 = (model.OpeningBalance + model.Periods[4]).FormatCurrency(roundToWholeDollar);
                    model.Period6 = (model.OpeningBalance + model.Periods[5]).FormatCurrency(roundToWholeDollar);
                    model.Period7 = (model.OpeningBalance + model.Periods[6]).FormatCurrency(roundToWholeDollar);
                    model.Period8 = (model.OpeningBalance + model.Periods[7]).FormatCurrency(roundToWholeDollar);
                    model.Period9 = (model.OpeningBalance + model.Periods[8]).FormatCurrency(roundToWholeDollar);
                    model.Period10 = (model.OpeningBalance + model.Periods[9]).FormatCurrency(roundToWholeDollar);
                    model.Period11 = (model.OpeningBalance + model.Periods[10]).FormatCurrency(roundToWholeDollar);
                    model.Period12 = (model.OpeningBalance + model.Periods[11]).FormatCurrency(roundToWholeDollar);
                    model.Period13 = (model.OpeningBalance + model.Periods[12]).FormatCurrency(roundToWholeDollar);
                }
            }
        }

    }

    /// <summary>
    /// Holds the serializable filter settings for this report; it adds nothing to the generic
    /// balance sheet filter base.
    /// </summary>
    [Serializable]
    public class BalanceSheetMultiPeriodBudgetSpreadsheetFilterProperties : BalanceSheetFilterProperties<RFBalanceSheetMultiPeriodBudgetSpreadsheetDataModel>
    {
    }

}
