/*
 * Builds the multi-period item sales analysis report. It takes a date range from the report
 * parameters or from a fiscal-period ribbon filter, copies it into the filter properties, fetches
 * rows from the data factory, and fills each row's twelve display periods and total for the chosen
 * analyse mode. The date filter, the filter properties and both filter views are created on first
 * access and cached in fields, so every caller gets the same instance. Data flows from
 * GetDataModels through GetItemAnalyseSalesMultiPeriodDataModels to the factory and then to
 * PreSetModel. GetDataParameters writes the date filter's From and To back into the report
 * parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.UI.Framework.Common;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ItemAnalyseSalesMultiPeriodDataViewModel : ItemAnalyseSalesBaseDataViewModel<RFItemAnalyseSalesMultiPeriodDataModel>, IItemAnalyseSalesMultiPeriodDataViewModel
    {
        /// <summary>
        /// Cached fiscal-period range filter, built once by the DateFilter getter from the report
        /// parameters present at that moment.
        /// </summary>
        private ReportFiscalPeriodRangeFilter _dateFilter;
        private ItemAnalyseSalesMultiPeriodFilterRibbonView _primaryFilterView;
        private IItemAnalyseSalesMultiPeriodFilterProperties _analyseSaleFilterProperties;
        private ItemAnalyseSalesBaseAdditionalFilters<RFItemAnalyseSalesMultiPeriodDataModel> _additionalFiltersView;

        public ItemAnalyseSalesMultiPeriodDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool isSampling = PresumeReportIsSampling;
        }

        /// <summary>
        /// The base class calls this to supply its rows; all the work happens in the internal
        /// method below.
        /// </summary>
        protected override ObservableCollection<RFItemAnalyseSalesMultiPeriodDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return GetItemAnalyseSalesMultiPeriodDataModels(dataParameters);
        }

        internal ObservableCollection<RFItemAnalyseSalesMultiPeriodDataModel> GetItemAnalyseSalesMultiPeriodDataModels(RFDataParameterCollection dataParameters)
        {
            // If the collection is missing or lacks either date key, GetDataParameters builds the
            // date filter if needed and stores its From and To as FROMDATE and TODATE. The reads
            // below then find real dates rather than defaults.
            if ((dataParameters == null) || (!dataParameters.ContainsKey("FROMDATE")) || (!dataParameters.ContainsKey("TODATE")))
                dataParameters = GetDataParameters();

            // Both dates fall back to the client's today when a key is absent, so the query then
            // covers a single day.
            CustomFilterPropertyProvider.FilterProperties.DateFrom = GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
            CustomFilterPropertyProvider.FilterProperties.DateTo = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            // The factory query reads the shared filter properties, so DateFrom and DateTo must be
            // assigned before this call.
            var models = RFDataViewModelFactory.GetItemAnalyseSalesMultiPeriodViewModels(CustomFilterPropertyProvider.FilterProperties).ToListWithCheck();
            // The rows are formatted in place before they are wrapped, so the returned collection
            // already carries the display strings.
            PreSetModel(models);
            return new ObservableCollection<RFItemAnalyseSalesMultiPeriodDataModel>(models);
        }

        #region Overridden Properties

        #region Filters

        #region Selection Filters
        /// <summary>
        /// Reading StartDate and EndDate creates DateFilter on first use. The returned object is
        /// the same DataParameters collection that was just updated.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            return DataParameters;
        }

        /// <summary>
        /// Financial year and Period value from the control
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            // Exposes the cached fiscal-period range filter as the ribbon control for the date
            // range.
            get { return DateFilter; }
        }

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // The filter is built only once, so later changes to FROMDATE or TODATE in the
                // parameters do not rebuild it; from then on the filter is the source of the
                // dates.
                if (_dateFilter == null)
                {
                    DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
                    DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();

                    dateRestrictions.Add(DateRestrictionType.ToDateBeforeToday); // Set the first restriction selected
                    dateRestrictions.Add(DateRestrictionType.FromDateBeforeToDate); // Set the next restriction selected

                    // The filter starts from the parameter dates (or today) and the base class's
                    // sampling flag, and its financial-year caption is replaced with the report's
                    // own text.
                    _dateFilter = new ReportFiscalPeriodRangeFilter(this, true, true, fromDate, toDate, PresumeReportIsSampling, true)
                    {
                        DateRestrictions = dateRestrictions,
                        OverridedFinacialYearText = "Analyse Sales for:"
                    };
                }
                return _dateFilter;
            }
        }

        /// <summary>
        /// Reading StartDate or EndDate goes through DateFilter and so forces the filter to be
        /// created.
        /// </summary>
        public DateTime StartDate { get { return DateFilter.From; } }

        public DateTime EndDate { get { return DateFilter.To; } }

        public int StartPeriod
        {
            get
            {
                int financialYear;
                int from;
                // Converts StartDate to a fiscal period number using the factory's last fiscal
                // month and current financial year. The financial year output is discarded and
                // only the period is returned.
                DateUtility.GetFinancialYearAndPeriod(StartDate, false, (short)RFDataViewModelFactory.LastFiscalMonth, (short)RFDataViewModelFactory.CurrentFinancialYear, out financialYear, out from);
                return from;
            }
        }

        /// <summary>
        /// Mirrors StartPeriod, but converts EndDate.
        /// </summary>
        public int EndPeriod
        {
            get
            {
                int financialYear;
                int to;
                DateUtility.GetFinancialYearAndPeriod(EndDate, false, (short)RFDataViewModelFactory.LastFiscalMonth, (short)RFDataViewModelFactory.CurrentFinancialYear, out financialYear, out to);
                return to;
            }
        }

        /// <summary>
        /// This is the year selected in the filter control, not a value derived from StartDate.
        /// </summary>
        public int SelectedFinancialYear
        {
            get { return DateFilter.SelectedFinancialYear; }
        }
        #endregion Selection Filters

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ribbon view is created once and receives this view model.
                if (_primaryFilterView == null)
                    _primaryFilterView = new ItemAnalyseSalesMultiPeriodFilterRibbonView(this);

                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Returns the same cached instance as CustomFilterPropertyProvider under the base
        /// interface, so changes made through either reference reach one object.
        /// </summary>
        public override IItemAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get { return CustomFilterPropertyProvider; }
        }

        public IItemAnalyseSalesMultiPeriodFilterProperties CustomFilterPropertyProvider
        {
            get
            {
                // The filter properties are created lazily and bound to this view model.
                // GetItemAnalyseSalesMultiPeriodDataModels and PreSetModel both read this shared
                // instance.
                if (_analyseSaleFilterProperties == null)
                {
                    _analyseSaleFilterProperties = new ItemAnalyseSalesMultiPeriodFilterProperties(this);
                }
                return _analyseSaleFilterProperties;
            }
        }

        /// <summary>
        /// Optional Filter View
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFiltersView == null)
                {
                    // The optional-filter view is created once and shares this view model.
                    _additionalFiltersView = new ItemAnalyseSalesBaseAdditionalFilters<RFItemAnalyseSalesMultiPeriodDataModel>(this);
                }
                return _additionalFiltersView;
            }
        }

        #endregion Filters
        #endregion Overridden Properties

        /// <summary>
        /// For each row, the AnalyseMode is read from the filter properties and selects the source
        /// columns: sales or cost of sales as currency, or units sold as a number. A mode not
        /// listed here leaves the row's view fields unchanged. Each item must be an
        /// RFItemAnalyseSalesMultiPeriodDataModel or the foreach cast throws.
        /// </summary>
        private void PreSetModel(IEnumerable models)
        {
            foreach (RFItemAnalyseSalesMultiPeriodDataModel model in models)
            {
                switch (CustomFilterPropertyProvider.AnalyseMode)
                {
                    case AnalyseMode.DollarsSold:
                        // FormatCurrency(false) is applied in the same way to all twelve periods
                        // and the total, so the columns stay consistent within one mode.
                        model.ViewPeriod1 = model.SalesPeriod1.FormatCurrency(false);
                        model.ViewPeriod2 = model.SalesPeriod2.FormatCurrency(false);
                        model.ViewPeriod3 = model.SalesPeriod3.FormatCurrency(false);
                        model.ViewPeriod4 = model.SalesPeriod4.FormatCurrency(false);
                        model.ViewPeriod5 = model.SalesPeriod5.FormatCurrency(false);
                        model.ViewPeriod6 = model.SalesPeriod6.FormatCurrency(false);
                        model.ViewPeriod7 = model.SalesPeriod7.FormatCurrency(false);
                        model.ViewPeriod8 = model.SalesPeriod8.FormatCurrency(false);
                        model.ViewPeriod9 = model.SalesPeriod9.FormatCurrency(false);
                        model.ViewPeriod10 = model.SalesPeriod10.FormatCurrency(false);
                        model.ViewPeriod11 = model.SalesPeriod11.FormatCurrency(false);
                        model.ViewPeriod12 = model.SalesPeriod12.FormatCurrency(false);
                        model.ViewTotal = model.TotalSales.FormatCurrency(false);
                        break;
                    case AnalyseMode.CostOfSales:
                        model.ViewPeriod1 = model.CostOfSalesPeriod1.FormatCurrency(false);
                        model.ViewPeriod2 = model.CostOfSalesPeriod2.FormatCurrency(false);
                        model.ViewPeriod3 = model.CostOfSalesPeriod3.FormatCurrency(false);
                        model.ViewPeriod4 = model.CostOfSalesPeriod4.FormatCurrency(false);
                        model.ViewPeriod5 = model.CostOfSalesPeriod5.FormatCurrency(false);
                        model.ViewPeriod6 = model.CostOfSalesPeriod6.FormatCurrency(false);
                        model.ViewPeriod7 = model.CostOfSalesPeriod7.FormatCurrency(false);
                        model.ViewPeriod8 = model.CostOfSalesPeriod8.FormatCurrency(false);
                        model.ViewPeriod9 = model.CostOfSalesPeriod9.FormatCurrency(false);
                        model.ViewPeriod10 = model.CostOfSalesPeriod10.FormatCurrency(false);
                        model.ViewPeriod11 = model.CostOfSalesPeriod11.FormatCurrency(false);
                        model.ViewPeriod12 = model.CostOfSalesPeriod12.FormatCurrency(false);
                        model.ViewTotal = model.TotalCostOfSales.FormatCurrency(false);
                        break;
                    case AnalyseMode.UnitsSold:
                        // The "####0.##" format prints at least one integer digit and at most two
                        // decimals, and drops trailing zeros. For example, 12.50 gives "12.5", 7
                        // gives "7" and 0.456 rounds to "0.46".
                        model.ViewPeriod1 = model.SoldUnitsPeriod1.ToString("####0.##");
                        model.ViewPeriod2 = model.SoldUnitsPeriod2.ToString("####0.##");
                        model.ViewPeriod3 = model.SoldUnitsPeriod3.ToString("####0.##");
                        model.ViewPeriod4 = model.SoldUnitsPeriod4.ToString("####0.##");
                        model.ViewPeriod5 = model.SoldUnitsPeriod5.ToString("####0.##");
                        model.ViewPeriod6 = model.SoldUnitsPeriod6.ToString("####0.##");
                        model.ViewPeriod7 = model.SoldUnitsPeriod7.ToString("####0.##");
                        model.ViewPeriod8 = model.SoldUnitsPeriod8.ToString("####0.##");
                        model.ViewPeriod9 = model.SoldUnitsPeriod9.ToString("####0.##");
                        model.ViewPeriod10 = model.SoldUnitsPeriod10.ToString("####0.##");
                        model.ViewPeriod11 = model.SoldUnitsPeriod11.ToString("####0.##");
                        model.ViewPeriod12 = model.SoldUnitsPeriod12.ToString("####0.##");
                        model.ViewTotal = model.TotalSoldUnits.ToString("####0.##");
                        break;
                }
            }
        }
    }
}
