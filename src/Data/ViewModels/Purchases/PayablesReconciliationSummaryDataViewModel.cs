/*
 * Supplies the payables reconciliation summary report, whose rows are ageing summary data models,
 * with its data, default sort and filter views. GetDataModels fetches rows by as-of date, bill
 * terms and the zero-balance setting, taking the date from the ReportAsOfDateFilter through the
 * ASOFDATE parameter that GetDataParameters stores. The filter property provider is seeded from
 * the SELECTEDCARDS and SELECTEDCURRENCIES report parameters when first built. A
 * DataFiltersChanged handler keeps the footer total visible under multi-currency. Filter views and
 * property objects are created lazily and cached for the life of the view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.UI.Model;
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Need to access many classes in class to return data model.")]
    public class PayablesReconciliationSummaryDataViewModel : PayablesBaseDataViewModel<RFPayablesAgeingSummaryDataModel>
    {
        #region Fields

        private ReportAsOfDateFilter _dateFilter;
        private PayablesBaseFilterRibbonView _primaryFilterView;
        private IPayablesBaseFilterProperties _payablesFilterProperties;
        private PayablesReconciliationSummaryDataViewProperties _dataViewProperties;
        private PayablesBaseAdditionalFilters<RFPayablesAgeingSummaryDataModel> _additionalFiltersView;
        #endregion

        #region Constructors


        public PayablesReconciliationSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // Attached in the constructor, so the handler runs for every later filter change on
            // this instance.
            DataFiltersChanged += OnDataFiltersChanged;

            // cause PresumeReportIsSampling to execute, and cache the output.
            _ = PresumeReportIsSampling;
        }

        /// <summary>
        /// Only ever sets HideFooterTotal to false, and only when the factory reports
        /// multi-currency use. Otherwise the flag is left as it stands.
        /// </summary>
        private void OnDataFiltersChanged(object sender, EventArgs e)
        {
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                DataViewProperties.HideFooterTotal = false;
            }
        }

        #endregion

        #region Overrides


        protected override ObservableCollection<RFPayablesAgeingSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // GetDataParameters is called for its side effect of storing the date filter's as-of
            // date under ASOFDATE. The next line reads that value back, with the client's today as
            // fallback.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                dataParameters = GetDataParameters();
            }

            var asOfDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
            var useBillTerms = FilterPropertyProvider.UseBillTerms;
            var includeZeroBalance = FilterPropertyProvider.IncludeZeroBalance;

            // The factory result is wrapped in a new ObservableCollection on each call. No
            // currency display setting is applied to these rows.
            return new ObservableCollection<RFPayablesAgeingSummaryDataModel>(
                RFDataViewModelFactory.GetPayablesAgeingRecSummaryDataModels(asOfDate, useBillTerms, includeZeroBalance));
        }


        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
            return this.DataParameters;
        }



        /// <summary>
        /// Summary rows default to CardName ascending only.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sortDescriptions = new SortDescriptionCollection();
            var cardNameDescriptions = new SortDescription("CardName", ListSortDirection.Ascending);

            sortDescriptions.Add(cardNameDescriptions);
            return sortDescriptions;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Returns the As Of date filter view.
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        
        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                // Built once from the ASOFDATE report parameter or the client's today, together
                // with the sampling presumption cached in the constructor.
                if (_dateFilter == null)
                {
                    _dateFilter = new ReportAsOfDateFilter(this);
                    _dateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }

                return _dateFilter;
            }
        }

        /// <summary>
        /// Returns the current as of date.
        /// </summary>
        public DateTime? AsOf
        {
            get
            {
                return DateFilter.AsOfDate;
            }
        }

        /// <summary>
        /// Primary view for the Filters toolbar ribbon.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new PayablesBaseFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Resets all the filters.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override IPayablesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                // On first access, CardFilters and CurrencyFilters come from the SELECTEDCARDS and
                // SELECTEDCURRENCIES report parameters, each null when that parameter is absent.
                // Later parameter changes do not reach the cached provider.
                if (_payablesFilterProperties == null)
                {
                    _payablesFilterProperties = new PayablesBaseFilterProperties<RFPayablesAgeingSummaryDataModel>
                    {
                        CardFilters = GetReportParameter<IEnumerable<int>>("SELECTEDCARDS", null),
                        CurrencyFilters = GetReportParameter<IEnumerable<int>>("SELECTEDCURRENCIES", null)
                    };
                }

                return _payablesFilterProperties;
            }
        }

        public override PayablesBaseDataViewProperties<RFPayablesAgeingSummaryDataModel> DataViewProperties
        {
            get
            {
                // This is the properties object whose HideFooterTotal the filter-change handler
                // sets.
                return _dataViewProperties ?? (_dataViewProperties = new PayablesReconciliationSummaryDataViewProperties());
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFiltersView == null)
                {
                    // Uses the shared PayablesBaseAdditionalFilters window, which maps the custom
                    // lists and currencies onto this view model's card filter group.
                    _additionalFiltersView = new PayablesBaseAdditionalFilters<RFPayablesAgeingSummaryDataModel>(this);
                }
                
                return _additionalFiltersView;
            }
        }

        #endregion

        /// <summary>
        /// Get the  period title based on specified index.
        /// </summary>
        /// <param name="periodIndex">Identify Period by index value. Period 1 = 0, Period 2 = 1, Period 3 = 2, Period 4 =3.</param>
        public string GetPeriodTitle(int periodIndex)
        {
            // Same lookup as the detail view, on the current ageing summary row. It returns an
            // empty string with no view, no current row of this type, or an index outside 0 to 3;
            // index 0 returns Period1Title.
            string periodTitle = string.Empty;
            if (DataCollectionView != null)
            {
                var data = DataCollectionView.CurrentItem as RFPayablesAgeingSummaryDataModel;
                if (data == null)
                {
                    return string.Empty;
                }
                switch (periodIndex)
                {
                    case 0:
                        periodTitle = data.Period1Title;
                        break;
                    case 1:
                        periodTitle = data.Period2Title;
                        break;
                    case 2:
                        periodTitle = data.Period3Title;
                        break;
                    case 3:
                        periodTitle = data.Period4Title;
                        break;
                }
            }
            return periodTitle;
        }
    }
}
