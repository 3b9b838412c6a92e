/*
 * Supplies the rows for an item purchases report that spreads each item across twelve period
 * columns and a total, shown either as currency or as units. The date range filter, the filter
 * property provider, the primary ribbon view and the additional filters view are each created on
 * first access and then reused, and each holds a reference back to this view model. When data is
 * requested, the FROMDATE and TODATE report parameters are copied into the filter properties; if
 * they are missing, the date filter seeds them first. The factory then builds the models from
 * those filter properties. Each model's display strings are filled for the current analyse mode
 * before the list is wrapped in an observable collection.
 */
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class ItemAnalysePurchasesMultiPeriodDataViewModel :
        ReportDataViewModel<RFItemAnalysePurchasesMultiPeriodDataModel>, IItemAnalysePurchasesMultiPeriodDataViewModel
    {
        private ReportFiscalPeriodRangeFilter _dateFilter;
        private ItemAnalysePurchasesMultiPeriodFilterRibbonView _primaryFilterView;
        private IItemAnalysePurchasesMultiPeriodFilterProperties _analysePurchaseFilterProperties;
        private ItemAnalysePurchaseMultiPeriodAdditionalFilters _additionalFiltersView;

        public ItemAnalysePurchasesMultiPeriodDataViewModel(API.Core.Models.IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool preSetModel = PresumeReportIsSampling;
        }

        /// <summary>
        /// Base-class hook for loading rows; the work is delegated to the public loader below.
        /// </summary>
        protected override ObservableCollection<RFItemAnalysePurchasesMultiPeriodDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return GetItemAnalysePurchasesMultiPeriodDataModel(dataParameters);
        }

        public ObservableCollection<RFItemAnalysePurchasesMultiPeriodDataModel> GetItemAnalysePurchasesMultiPeriodDataModel(RFDataParameterCollection dataParameters)
        {
            // A null collection, or one lacking either date key, is replaced by GetDataParameters.
            // That call writes the date filter's From and To and the analyse mode into the report
            // parameters. The reassigned local is not read again, so what matters is that side
            // effect on the parameters read next.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // Both dates fall back to today's client date when the parameter is absent. They are
            // stored on the shared filter properties object, which is what the factory call below
            // receives.
            FilterPropertyProvider.FilterProperties.DateFrom = GetReportParameter("FROMDATE", DateUtility.TodayForClient());
            FilterPropertyProvider.FilterProperties.DateTo = GetReportParameter("TODATE", DateUtility.TodayForClient());

            // The factory builds the rows from the filter properties object as it stands,
            // including the two dates just assigned.
            IList<RFItemAnalysePurchasesMultiPeriodDataModel> modelList =
                RFDataViewModelFactory.GetItemAnalysePurchasesMultiPeriodViewModels(FilterPropertyProvider.FilterProperties).ToListWithCheck();

            //pre set model
            PreSetModel(modelList, FilterPropertyProvider.AnalyseMode);

            return new ObservableCollection<RFItemAnalysePurchasesMultiPeriodDataModel>(modelList);
        }

        /// <summary>
        /// Pushes the range currently held by DateFilter, plus the analyse mode, into the report
        /// parameters and returns the base DataParameters collection. Reading StartDate here
        /// creates DateFilter if it does not exist yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("AnalyseMode", FilterPropertyProvider.AnalyseMode);
            return DataParameters;
        }

        #region Report properties

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        /// <summary>
        /// Built once from the FROMDATE and TODATE parameters, defaulting to today. After that the
        /// filter itself holds the range, because StartDate and EndDate read it directly and later
        /// parameter values no longer seed it. Restrictions and the header text are set only here,
        /// so changing them needs a new filter instance.
        /// </summary>
        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                if (_dateFilter == null)
                {
                    DateTime fromDate = GetReportParameter("FROMDATE", DateUtility.TodayForClient());
                    DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.EnforceFullFinancialYear);
                    dateRestrictions.Add(DateRestrictionType.From);
                    _dateFilter = new ReportFiscalPeriodRangeFilter(this, true, true,
                        fromDate, toDate, PresumeReportIsSampling, true)
                    {
                        DateRestrictions = dateRestrictions,
                        OverridedFinacialYearText = "Analyse Purchases for:"
                    };
                }
                return _dateFilter;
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

        /// <summary>
        /// Converts StartDate to a fiscal period number using the factory's last fiscal month and
        /// current financial year. The year output is discarded and only the period is returned.
        /// </summary>
        public int StartPeriod
        {
            get
            {
                int startPeriod;

                int year;
                DateUtility.GetFinancialYearAndPeriod(StartDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out year, out startPeriod);
                return startPeriod;
            }
        }


        /// <summary>
        /// Same conversion as StartPeriod, applied to EndDate.
        /// </summary>
        public int EndPeriod
        {
            get
            {
                int endPeriod;
                int year;
                DateUtility.GetFinancialYearAndPeriod(EndDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out year, out endPeriod);
                return endPeriod;
            }
        }

        public int SelectedFinancialYear
        {
            get
            {
                return DateFilter.SelectedFinancialYear;
            }
        }

        /// <summary>
        /// Created lazily and cached, so every caller gets the same ribbon view bound to this view
        /// model.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ?? (_primaryFilterView =
                    new ItemAnalysePurchasesMultiPeriodFilterRibbonView(this));
            }
        }

        /// <summary>
        /// Single filter properties instance shared by the data load, GetDataParameters and
        /// BaseFilterProperties; it is created lazily with this view model as its owner.
        /// </summary>
        public IItemAnalysePurchasesMultiPeriodFilterProperties FilterPropertyProvider
        {
            get
            {
                return _analysePurchaseFilterProperties ??
                                    (_analysePurchaseFilterProperties = new ItemAnalysePurchasesMultiPeriodFilterProperties(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _additionalFiltersView ?? (_additionalFiltersView = new ItemAnalysePurchaseMultiPeriodAdditionalFilters(this));
            }
        }

        /// <summary>
        /// Uses an as cast, so this yields null if the provider object is not a
        /// ReportFilterProperties of this model type.
        /// </summary>
        public override ReportFilterProperties<RFItemAnalysePurchasesMultiPeriodDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider as ReportFilterProperties<RFItemAnalysePurchasesMultiPeriodDataModel>; }
        }


        /// <summary>
        /// A new collection is built on every call, sorting ascending by the nested
        /// ItemSummary.ItemNumber property path.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            SortDescriptionCollection coll = new SortDescriptionCollection();
            coll.Add(new SortDescription("ItemSummary.ItemNumber", ListSortDirection.Ascending));
            return coll;
        }


        #endregion

        #region Save Model

        /// <summary>
        /// Writes ViewPeriod1 to ViewPeriod12 and ViewTotal on every model. The foreach casts each
        /// element of the non-generic IEnumerable to the model type, so any other element type
        /// throws InvalidCastException. A mode other than the two handled cases leaves the view
        /// strings as they were.
        /// </summary>
        private void PreSetModel(IEnumerable models, ItemAnalysePurchasesMode analyseMode)
        {
            foreach (RFItemAnalysePurchasesMultiPeriodDataModel m in models)
            {
                switch (analyseMode)
                {
                    case ItemAnalysePurchasesMode.DollarsBought:
                        m.ViewPeriod1 = m.PurchasesPeriod1.FormatCurrency(false);
                        m.ViewPeriod2 = m.PurchasesPeriod2.FormatCurrency(false);
                        m.ViewPeriod3 = m.PurchasesPeriod3.FormatCurrency(false);
                        m.ViewPeriod4 = m.PurchasesPeriod4.FormatCurrency(false);
                        m.ViewPeriod5 = m.PurchasesPeriod5.FormatCurrency(false);
                        m.ViewPeriod6 = m.PurchasesPeriod6.FormatCurrency(false);
                        m.ViewPeriod7 = m.PurchasesPeriod7.FormatCurrency(false);
                        m.ViewPeriod8 = m.PurchasesPeriod8.FormatCurrency(false);
                        m.ViewPeriod9 = m.PurchasesPeriod9.FormatCurrency(false);
                        m.ViewPeriod10 = m.PurchasesPeriod10.FormatCurrency(false);
                        m.ViewPeriod11 = m.PurchasesPeriod11.FormatCurrency(false);
                        m.ViewPeriod12 = m.PurchasesPeriod12.FormatCurrency(false);
                        m.ViewTotal = m.TotalPurchases.FormatCurrency(false);
                        break;
                    // The custom format prints no group separator, at least one integer digit and
                    // at most two decimals, with trailing zeros dropped. For example, 1234.567
                    // becomes 1234.57, 12.50 becomes 12.5 and 0 stays 0. The decimal separator
                    // follows the current culture.
                    case ItemAnalysePurchasesMode.UnitsBought:
                        m.ViewPeriod1 = m.UnitsBoughtPeriod1.ToString("####0.##");
                        m.ViewPeriod2 = m.UnitsBoughtPeriod2.ToString("####0.##");
                        m.ViewPeriod3 = m.UnitsBoughtPeriod3.ToString("####0.##");
                        m.ViewPeriod4 = m.UnitsBoughtPeriod4.ToString("####0.##");
                        m.ViewPeriod5 = m.UnitsBoughtPeriod5.ToString("####0.##");
                        m.ViewPeriod6 = m.UnitsBoughtPeriod6.ToString("####0.##");
                        m.ViewPeriod7 = m.UnitsBoughtPeriod7.ToString("####0.##");
                        m.ViewPeriod8 = m.UnitsBoughtPeriod8.ToString("####0.##");
                        m.ViewPeriod9 = m.UnitsBoughtPeriod9.ToString("####0.##");
                        m.ViewPeriod10 = m.UnitsBoughtPeriod10.ToString("####0.##");
                        m.ViewPeriod11 = m.UnitsBoughtPeriod11.ToString("####0.##");
                        m.ViewPeriod12 = m.UnitsBoughtPeriod12.ToString("####0.##");
                        m.ViewTotal = m.TotalUnitsBought.ToString("####0.##");
                        break;
                }
            }
        }

        #endregion

    }
}
