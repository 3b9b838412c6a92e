/*
 * Builds a multi-period sales activity report from a date range and shows each row as text
 * columns. The date range comes from a fiscal-period range filter, which is created on first use
 * from the stored FROMDATE and TODATE report parameters, with today as the fallback.
 * GetDataParameters copies the filter's dates and the filter properties' analyse mode back into
 * the report parameters. GetDataModels reads those parameters, fetches rows from
 * RFDataViewModelFactory, and has PreSetModel fill twelve period columns and a total according to
 * the current analyse mode. The filter, the ribbon view and the filter properties are each created
 * lazily and cached, so the report holds one instance of each.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Xml.Serialization;
using System;
using VALNEVIK.Huxley.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Reports;
using System.Windows;
using System.Collections;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ActivityAnalyseSalesMultiPeriodDataViewModel : ActivityAnalyseSalesBaseDataViewModel<RFActivityAnalyseSalesMultiPeriodDataModel>, IActivityAnalyseSalesMultiPeriodDataViewModel
    {
        public ActivityAnalyseSalesMultiPeriodDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            base.PresumeReportIsSampling.ToString();
        }

        /// <summary>
        /// Returns the rows for the current date range, with their display columns already filled.
        /// </summary>
        protected override ObservableCollection<RFActivityAnalyseSalesMultiPeriodDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If the passed collection is null or lacks either date, GetDataParameters first
            // writes the filter's current dates and mode into the report parameters that the reads
            // below use.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }
            // A missing parameter falls back to the client's today, so with nothing stored the
            // range is a single day.
            DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
            DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            AnalyseMode analyseMode = GetReportParameter<AnalyseMode>("AnalyseMode", AnalyseMode.DollarsSold);

            IEnumerable<RFActivityAnalyseSalesMultiPeriodDataModel> models =
                RFDataViewModelFactory.GetActivityAnalyseSalesMultiPeriodViewModels(fromDate, toDate);

            // Formatting uses the mode held by the filter property provider.
            PreSetModel(models, CustomFilterPropertyProvider.AnalyseMode);

            // The rows are copied into an ObservableCollection so the view can observe later
            // changes to the collection.
            return new ObservableCollection<RFActivityAnalyseSalesMultiPeriodDataModel>(models);
        }

        /// <summary>
        /// Reading StartDate creates DateFilter on first use, and that seeds it from the current
        /// FROMDATE and TODATE. On a first call with nothing stored, both dates therefore become
        /// today.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("AnalyseMode", CustomFilterPropertyProvider.AnalyseMode);
            return base.DataParameters;
        }

        /// <summary>
        /// Stays null until DateFilter is first read, and from then on holds the single filter
        /// instance.
        /// </summary>
        private ReportFiscalPeriodRangeFilter _DateFilter = null;
        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // The filter is seeded from the parameters once. Parameter changes made after it
                // exists do not reach it; the values flow the other way, from the filter into the
                // parameters.
                if (_DateFilter == null)
                {
                    DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
                    DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    // The range can be restricted to fiscal months or to plain dates.
                    IList<DateRestrictionType> restrictions = new List<DateRestrictionType>();
                    restrictions.Add(DateRestrictionType.FiscalMonth);
                    restrictions.Add(DateRestrictionType.Date);
                    // The filter gets this view model and the base class's sampling flag.
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, true, fromDate, toDate, base.PresumeReportIsSampling);
                    _DateFilter.DateRestrictions = restrictions;
                    _DateFilter.IsSevenFinacialYearEnabled = true;
                    _DateFilter.OverridedFinacialYearText = "Analyse Sales for:";
                }
                return _DateFilter;
            }
        }

        /// <summary>
        /// Each read goes to the filter's current From value, so it reflects what the user selected
        /// rather than the stored parameter.
        /// </summary>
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

        /// <summary>
        /// Converts StartDate into a period number, using the factory's last fiscal month and
        /// current financial year. The computed year is discarded.
        /// </summary>
        public int StartPeriod
        {
            get
            {
                int period, year;
                VALNEVIK.Huxley.Utilities.DateUtility.GetFinancialYearAndPeriod(StartDate, false, RFDataViewModelFactory.LastFiscalMonth,
                                                                                             RFDataViewModelFactory.CurrentFinancialYear, out year, out period);

                return period;
            }
        }

        /// <summary>
        /// Works like StartPeriod, but for EndDate.
        /// </summary>
        public int EndPeriod
        {
            get
            {
                int period, year;
                VALNEVIK.Huxley.Utilities.DateUtility.GetFinancialYearAndPeriod(EndDate, false, RFDataViewModelFactory.LastFiscalMonth,
                                                                                             RFDataViewModelFactory.CurrentFinancialYear, out year, out period);

                return period;
            }
        }

        /// <summary>
        /// Passes through the financial year chosen in the filter.
        /// </summary>
        public int SelectedFinancialYear
        {
            get
            {
                return DateFilter.SelectedFinancialYear;
            }
        }

        private ActivityAnalyseSalesMultiPeriodFilterRibbonView _primaryFilterView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    // Created with this view model, once, and reused on every later read.
                    _primaryFilterView = new ActivityAnalyseSalesMultiPeriodFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Returns the same cached instance as CustomFilterPropertyProvider, so the base class and
        /// this class share one filter state.
        /// </summary>
        public override IActivityAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get { return CustomFilterPropertyProvider; }
        }

        private IActivityAnalyseSalesMultiPeriodFilterProperties _analyseSaleFilterProperties;
        public IActivityAnalyseSalesMultiPeriodFilterProperties CustomFilterPropertyProvider
        {
            get
            {
                // Created on first access. Both GetDataParameters and GetDataModels read
                // AnalyseMode from this instance.
                if(_analyseSaleFilterProperties == null)
                {
                    _analyseSaleFilterProperties = new ActivityAnalyseSalesMultiPeriodFilterProperties(this);
                }
                return _analyseSaleFilterProperties;
            }
        }

        /// <summary>
        /// Sets ViewPeriod1 to ViewPeriod12 and ViewTotal on each model from the column set that
        /// analyseMode selects. The foreach over a non-generic IEnumerable casts each element, so
        /// an element of another type throws InvalidCastException. A mode outside the three cases
        /// leaves the display fields as they were.
        /// </summary>
        private void PreSetModel(IEnumerable models, AnalyseMode analyseMode)
        {
            foreach (RFActivityAnalyseSalesMultiPeriodDataModel model in models)
            {
                switch (analyseMode)
                {
                    // Sales amounts are shown as currency.
                    case AnalyseMode.DollarsSold:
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
                    // Cost-of-sales amounts use the same currency formatting as sales.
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
                    // Units use "####0.##": no group separators, at least one integer digit, and
                    // at most two decimals with trailing zeros dropped. For example, 1234.5 gives
                    // "1234.5", 3.456 gives "3.46" and 0 gives "0".
                    case AnalyseMode.UnitsSold:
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
