/*
 * Supplies the payables reconciliation detail report with its rows, sort order and filter views.
 * Rows come from RFDataViewModelFactory using the as-of date held by a lazily built
 * ReportAsOfDateFilter, plus the filter provider's bill-terms, zero-balance and
 * originating-currency settings. GetDataParameters writes the filter's date into the ASOFDATE
 * report parameter, and GetDataModels calls it when the incoming parameters lack that key, so the
 * date shown on the ribbon drives the fetch. Filter views and property objects are each created on
 * first access and cached, so later reads get the same instance.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.UI.Model;
using Microsoft.Windows.Controls.Ribbon;
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Need to access many classes in class to return data model.")]
    public class PayablesReconciliationDetailDataViewModel : PayablesReconciliationBaseDataViewModel<RFPayablesReconciliationDetailDataModel>
    {

        #region Fields

        private ReportAsOfDateFilter _DateFilter;
        private PayablesReconciliationBaseFilterRibbonView _primaryFilterView;
        private IPayablesReconciliationBaseFilterProperties _payablesFilterProperties;
        private PayablesReconciliationDetailDataViewProperties _dataViewProperties;
        private PayablesReconciliationBaseAdditionalFilters<RFPayablesReconciliationDetailDataModel> _AdditionalFiltersView;
        #endregion

        #region Constructors

        /// <summary>
        /// DateFilter passes the PresumeReportIsSampling value read here to InitialiseDate when it
        /// first creates the as-of filter.
        /// </summary>
        public PayablesReconciliationDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // cause PresumeReportIsSampling to execute, and cache the output.
            _ = PresumeReportIsSampling;
        }

        #endregion

        #region Overrides

        protected override ObservableCollection<RFPayablesReconciliationDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // GetDataParameters is called for its side effect of writing the date filter's as-of
            // date under ASOFDATE. The next line reads that value back, falling back to the
            // client's today.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                dataParameters = GetDataParameters();
            }

            var asOfDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
            var useBillTerms = FilterPropertyProvider.UseBillTerms;
            var includeZeroBalance = FilterPropertyProvider.IncludeZeroBalance;
            var dmList = RFDataViewModelFactory.GetPayablesReconciliationDetailDataModels(asOfDate, useBillTerms, includeZeroBalance);
            var useOriginatingCurrency = FilterPropertyProvider.ShowOriginatingCurrency;
            // The originating-currency choice is applied to the fetched list before it is wrapped,
            // so every returned row already carries it.
            dmList.SetIsUsingOriginalCurrencyForEachDataModel(useOriginatingCurrency);

            return new ObservableCollection<RFPayablesReconciliationDetailDataModel>(dmList);
        }

        /// <summary>
        /// Touching DateFilter here builds it on first use, seeded from any existing ASOFDATE
        /// value, before its as-of date is stored back under that key.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
            return this.DataParameters;
        }

        /// <summary>
        /// Keeps CardName as the primary sort whenever any sort is set. For example, a user sort on
        /// Date alone becomes CardName ascending, then Date. If CardName is already present at any
        /// position, it is left where it is.
        /// </summary>
        protected override void OnSorting()
        {
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                //if the CardName Sorting does not exist then insert it as the fist sorting
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CardName"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CardName", ListSortDirection.Ascending));
                }
            }
            else
            {
                // With no sort descriptions at all, the empty case is handed to
                // DefaultSortingWhenNoSorting instead of inserting CardName.
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Groups rows by card, then open status, then date, with Bill descending within equal
        /// dates. A new collection is built on every call.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sortDescriptions = new SortDescriptionCollection();
            var cardNameDescriptions = new SortDescription("CardName", ListSortDirection.Ascending);
            var openStatusDescription = new SortDescription("OpenStatus", ListSortDirection.Ascending);
            var dateDescriptions = new SortDescription("Date", ListSortDirection.Ascending);
            var billDescriptions = new SortDescription("Bill", ListSortDirection.Descending);

            sortDescriptions.Add(cardNameDescriptions);
            sortDescriptions.Add(openStatusDescription);
            sortDescriptions.Add(dateDescriptions);
            sortDescriptions.Add(billDescriptions);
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
                // Created once, starting from the ASOFDATE report parameter or the client's today
                // when that parameter is unset, together with the sampling presumption cached in
                // the constructor.
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfDateFilter(this);
                    _DateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }

                return _DateFilter;
            }
        }

     
        /// <summary>
        /// Returns the current as of date.
        /// </summary>
        public DateTime? AsOf
        {
            // Reading AsOf, like reading DateRangeFilterView, builds the date filter if it does
            // not exist yet.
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
                    _primaryFilterView = new PayablesReconciliationBaseFilterRibbonView(this);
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

        public override IPayablesReconciliationBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created with default settings on first access rather than seeded from report
                // parameters. GetDataModels reads its UseBillTerms, IncludeZeroBalance and
                // ShowOriginatingCurrency values.
                return _payablesFilterProperties ?? (_payablesFilterProperties = new PayablesReconciliationBaseFilterProperties<RFPayablesReconciliationDetailDataModel>());
            }
        }

        public override PayablesReconciliationBaseDataViewProperties<RFPayablesReconciliationDetailDataModel> DataViewProperties
        {
            get
            {
                return _dataViewProperties ?? (_dataViewProperties = new PayablesReconciliationDetailDataViewProperties());
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new PayablesReconciliationBaseAdditionalFilters<RFPayablesReconciliationDetailDataModel>(this);
                }

                return _AdditionalFiltersView;
            }
        }

        #endregion

        /// <summary>
        /// Get the  period title based on specified index.
        /// </summary>
        /// <param name="periodIndex">Identify Period by index value. Period 1 = 0, Period 2 = 1, Period 3 = 2, Period 4 =3.</param>
        public string GetPeriodTitle(int periodIndex)
        {
            // Titles come from the row currently selected in DataCollectionView, so they follow
            // the current item. An empty string results when there is no view, no current row of
            // this type, or an index outside 0 to 3. For example, index 2 returns the current
            // row's Period3Title.
            string periodTitle = string.Empty;
            if (DataCollectionView != null)
            {
                var data = DataCollectionView.CurrentItem as RFPayablesReconciliationDetailDataModel;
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
