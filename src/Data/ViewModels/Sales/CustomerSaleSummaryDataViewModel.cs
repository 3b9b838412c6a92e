/*
 * Drives the customer sale summary report. It loads summary rows from the factory for a date range
 * and a status, keeps rows sorted by card name first, and turns the grand total on or off as
 * filters change. Filter views, filter state and view properties are built on first access and
 * then reused, so the views share one filter-property object. That object also sets, at each load,
 * whether models use original currency.
 */
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using System.Collections.ObjectModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class CustomerSaleSummaryDataViewModel : BaseSaleDataViewModel<RFCustomerSaleSummaryDataModel>
    {
        private ReportDateRangeWithCardCombo _preFilters;
        private CustomerSaleFilterRibbonView _primaryFilterView;
        private CustomerSaleSummaryAdditionalFilters _additionalFiltersView;
        private CustomerSaleFilterProperties<RFCustomerSaleSummaryDataModel> _filterPropertyProvider;        
        private CustomerSaleSummaryDataViewProperties _dataViewProperties;

        public CustomerSaleSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams) : base(context, saleParams)
        {
            // Subscribed in the constructor so that grand-total visibility follows every filter
            // change, including the first.
            DataFiltersChanged += OnDataFiltersChanged;
        }
        private void OnDataFiltersChanged(object sender, EventArgs e)
        {
            // Without multi-currency the ShowGrandTotal flag is left untouched; with it, the total
            // row is shown only when the filters narrow the data to one currency or one card.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                DataViewProperties.ShowGrandTotal = ((ICustomerSaleFilterProperties)FilterPropertyProvider).IsSingleCurrencyOrSingleCard;
            }
        }

        protected override ObservableCollection<RFCustomerSaleSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") 
                || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
            {
                dataParameters = GetDataParameters();
            }
            // Defaults come from client time: with no FROMDATE and a client date on the 17th of a
            // month, the range starts on the 1st of that month, and with no TODATE it ends on the
            // client's today.
            var from = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var to = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var status = GetReportParameter<SaleReportStatus>("STATUS");
            var models = RFDataViewModelFactory.GetCustomerSaleSummaryViewModels(from, to, status);
            // The currency mode is copied onto each model at load time from the current filter
            // state.
            models.SetIsUsingOriginalCurrencyForEachDataModel(FilterPropertyProvider.IsUsingOriginalCurrency);           
            return new ObservableCollection<RFCustomerSaleSummaryDataModel>(models);
        }

        protected override void OnSorting()
        {
            // When a user sort exists, Card.CardName ascending is inserted in front unless some
            // sort already uses that property. For example, a sort on DateOccurred becomes
            // Card.CardName, DateOccurred. A user sort on Card.CardName in either direction is
            // left as it is.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Card.CardName"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Card.CardName", ListSortDirection.Ascending));
                }
            }
            else
            {
                // With no sort at all, this falls back to the base default handling.
                DefaultSortingWhenNoSorting();
            }
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Card name comes first, then status descending, then date and event id, so each
            // card's rows stay together in time order.
            return new SortDescriptionCollection
            {
                new SortDescription("Card.CardName", ListSortDirection.Ascending),
                new SortDescription("Status", ListSortDirection.Descending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("EventId", ListSortDirection.Ascending),
            };
        }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get { return _preFilters ?? (_preFilters = new ReportDateRangeWithCustomerCardsCombo(this)); }
        }
                
        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get { return _primaryFilterView ?? (_primaryFilterView = new CustomerSaleFilterRibbonView(this)); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView = new CustomerSaleSummaryAdditionalFilters(this)); }
        }

        public override BaseSaleFilterProperties<RFCustomerSaleSummaryDataModel> FilterPropertyProvider
        {
            get
            {
                if (_filterPropertyProvider == null)
                {
                    // SELECTEDCARDS is read only once, when the provider is first built; later
                    // reads return the same object with that card list.
                    _filterPropertyProvider = new CustomerSaleFilterProperties<RFCustomerSaleSummaryDataModel>()
                    {
                        CardFilters = GetReportParameter<IEnumerable<int>>("SELECTEDCARDS")
                    };
                }
                return _filterPropertyProvider;
            }
        }

        public override BaseSaleDataViewProperties<RFCustomerSaleSummaryDataModel> DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new CustomerSaleSummaryDataViewProperties();
                }
                return _dataViewProperties;
            }
        }

        /// <summary>
        /// Passes through the factory's local currency format on each read and caches nothing here.
        /// </summary>
        public ICurrencyFormat LocalCurrencyFormat
        {
            get
            {
                return RFDataViewModelFactory.LocalCurrencyFormat;
            }
        }
    }

    /// <summary>
    /// Adds no members and gives the summary report a concrete, serializable view-properties type.
    /// </summary>
    [Serializable]
    public class CustomerSaleSummaryDataViewProperties : BaseSaleDataViewProperties<RFCustomerSaleSummaryDataModel>
    {
    }
}
