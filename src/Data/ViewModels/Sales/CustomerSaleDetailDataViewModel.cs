/*
 * Drives the customer sale detail report. GetDataModels pulls sale detail rows for a date range
 * and a sale status from RFDataViewModelFactory, then tags each row with the original-currency
 * setting. Sorting always leads with card name: it is put in front of the user's sort, or a
 * default order is used when there is no sort. Filter views, the filter-property provider and the
 * view properties are created lazily and cached; the provider is seeded once from the
 * SELECTEDCARDS and SELECTEDCURRENCIES report parameters. With multi-currency on, each filter
 * change sets whether a grand total is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Reports;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class CustomerSaleDetailDataViewModel : BaseSaleDataViewModel<RFCustomerSaleDetailDataModel>
	{
		/// <summary>
		/// Property path used as the leading sort key, so rows stay grouped per card.
		/// </summary>
		private const string CardNamePropName = "Card.CardName";

		private CustomerSaleFilterRibbonView _primaryFilterView;
		private ReportDateRangeWithCardCombo _preFilters;
		private CustomerSaleDetailAdditionalFilters _additionalFiltersView;
		private NewCustomerSaleFilterProperties<RFCustomerSaleDetailDataModel> _filterPropertyProvider;
		private CustomerSaleDetailDataViewProperties _dataViewProperties;
        /// <summary>
        /// Serialization key shared with CustomerSaleDetailDataViewProperties for its
        /// PrintItemTotals value.
        /// </summary>
        public const string PRINT_ITEM_TOTALS = "PrintItemTotals";

        public CustomerSaleDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams)
            : base(context, saleParams)
        {
            // Subscribed once in the constructor, so ShowGrandTotal is updated on every filter
            // change for the life of this view model.
            DataFiltersChanged += OnDataFiltersChanged;
        }

        private void OnDataFiltersChanged(object sender, EventArgs e)
        {
            // ShowGrandTotal follows IsSingleCurrencyOrSingleCard. When multi-currency is off,
            // ShowGrandTotal is not touched here.
            if (RFDataViewModelFactory.UseMultiCurrency)
                DataViewProperties.ShowGrandTotal = ((ICustomerSaleFilterProperties)FilterPropertyProvider).IsSingleCurrencyOrSingleCard;
        }

		protected override ObservableCollection<RFCustomerSaleDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
            // Here STATUS is required as well as both dates; if any of the three is missing, the
            // parameters are rebuilt.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
                dataParameters = GetDataParameters();

            DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            // Unlike the dates, the status is read without a fallback value.
            var status = GetReportParameter<SaleReportStatus>("STATUS");
            var dataModels = RFDataViewModelFactory.GetCustomerSaleDetailViewModels(fromDate, toDate, status, null, null);


            // Reading FilterPropertyProvider here creates it on the first load if needed, seeding
            // its card and currency filters before the rows are tagged.
            dataModels.SetIsUsingOriginalCurrencyForEachDataModel(FilterPropertyProvider.IsUsingOriginalCurrency);
			return new ObservableCollection<RFCustomerSaleDetailDataModel>(dataModels);
		}

		#region BaseSaleDataViewModel implementation

		/// <summary>
		/// Example of a user sort: sorting by DateOccurred gets Card.CardName ascending inserted at
		/// index 0, giving card name, then date. A sort that already includes Card.CardName is left
		/// as it is.
		/// </summary>
		protected override void OnSorting()
		{
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				// insert card name sorting, if the sorting for it was not included
				if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == CardNamePropName))
					DataCollectionView.SortDescriptions.Insert(0, new SortDescription(CardNamePropName, ListSortDirection.Ascending));
			}
			else
			{
				// An empty sort list is handed to DefaultSortingWhenNoSorting.
				DefaultSortingWhenNoSorting();
			}
		}

        /// <summary>
        /// Default order: card name, then event id, date and unit count, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription(CardNamePropName, ListSortDirection.Ascending),
                new SortDescription("EventId", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("UnitCount", ListSortDirection.Ascending),
            };
        }

        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
		{
			get
			{
				// The ?? with assignment creates the ribbon once and returns the cached one
				// afterwards.
				return _primaryFilterView ?? (_primaryFilterView = new CustomerSaleFilterRibbonView(this));
			}
		}

		public override IReportPreFiltersView ReportPreFiltersView
		{
			get
			{
				return _preFilters ?? (_preFilters = new ReportDateRangeWithCustomerCardsCombo(this));
			}
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				return _additionalFiltersView ?? (_additionalFiltersView = new CustomerSaleDetailAdditionalFilters(this));
			}
		}

		public override BaseSaleFilterProperties<RFCustomerSaleDetailDataModel> FilterPropertyProvider
		{
			get
			{
				if (_filterPropertyProvider == null)
				{
					// Card and currency filters come from report parameters with null defaults.
					// They are read only when the provider is first created, so later changes to
					// those parameters do not reach an existing provider.
					_filterPropertyProvider = new NewCustomerSaleFilterProperties<RFCustomerSaleDetailDataModel>
                    {
                        CardFilters = GetReportParameter<IEnumerable<int>>("SELECTEDCARDS", null),
                        CurrencyFilters = GetReportParameter<IEnumerable<int>>("SELECTEDCURRENCIES", null)
                    };
				}

				return _filterPropertyProvider;
			}
		}

		/// <summary>
		/// Created on first use. This is the same instance whose ShowGrandTotal is set on filter
		/// changes.
		/// </summary>
		public override BaseSaleDataViewProperties<RFCustomerSaleDetailDataModel> DataViewProperties
		{
			get
			{
				if (_dataViewProperties == null)
					_dataViewProperties = new CustomerSaleDetailDataViewProperties();

				return _dataViewProperties;
			}
		}

		#endregion

        #region CustomerSaleDetailDataViewModel implementation
        
        /// <summary>
        /// Passes through the factory's local currency format for display.
        /// </summary>
        public ICurrencyFormat LocalCurrencyFormat
        {
            get
            {
                return RFDataViewModelFactory.LocalCurrencyFormat;
            }
        }
        
        #endregion
	}
}
