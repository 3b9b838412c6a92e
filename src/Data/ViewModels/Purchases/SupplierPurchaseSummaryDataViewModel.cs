/*
 * Loads and presents the supplier purchase summary report. GetDataParameters writes the date
 * range, status and selected supplier cards into the report parameters. GetDataModels reads them
 * back, fetches rows from RFDataViewModelFactory and stamps each row with the current
 * original-currency setting. Sorting keeps the supplier name first, and the filter ribbon,
 * additional filters, filter properties and display properties are each created on first access.
 * The grand-total flag is recomputed whenever the data filters change.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.DataModels;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
    using Huxley.PresentationDomain.Reports.FilterModels.Purchases;
    using Huxley.PresentationDomain.Reports.FilterViews.Purchases;
    using global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
    using VALNEVIK.Huxley.API.Entities;
    using global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    public class SupplierPurchaseSummaryDataViewModel : BasePurchaseDataViewModel<RFSupplierPurchasesSummaryDataModel>
    {
        private VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases.SupplierPurchaseFilterRibbonView _primaryFilterView;

        private SupplierPurchaseSummaryAdditionalFilters _AdditionalFiltersView;
        private SupplierPurchaseFilterProperties<RFSupplierPurchasesSummaryDataModel> _filterPropertyProvider;
        private SupplierPurchaseSummaryDataViewProperties _dataViewProperties;

        /// <summary>
        /// The constructor uses the product rule alone; the multi-currency case only joins when
        /// DataFiltersChanged fires. The lazily created DataViewProperties can already be set here.
        /// </summary>
        public SupplierPurchaseSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection purchaseParams) : base(context, purchaseParams)
        {
            DataViewProperties.ShowGrandTotal = ShowGrandTotalForProduct();
            DataFiltersChanged += OnDataFiltersChanged;
        }

        private void OnDataFiltersChanged(Object sender, EventArgs e)
        {
            // For example, product rule false, multi-currency on and IsSingleCurrencyOrSingleCard
            // true gives true. With multi-currency off, the result is just the product rule.
            DataViewProperties.ShowGrandTotal = ShowGrandTotalForProduct() ||
                                                (RFDataViewModelFactory.UseMultiCurrency &&
                                                 (FilterPropertyProvider as SupplierPurchaseFilterProperties<RFSupplierPurchasesSummaryDataModel>).IsSingleCurrencyOrSingleCard);
        }

        /// <summary>
        /// Copies the current ribbon and filter state into the report parameters under the four
        /// keys that GetDataModels reads, then returns the shared DataParameters collection.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("STATUS", PrimaryFiltersView.SelectedStatus);
            // The selected supplier cards travel under SELECTEDCARDS and are read back in
            // GetDataModels as IEnumerable<int>.
            SetReportParameter("SELECTEDCARDS",
                               (FilterPropertyProvider as SupplierPurchaseFilterProperties<
                                   RFSupplierPurchasesSummaryDataModel>).SupplierFilters);
            return DataParameters;
        }

        protected override ObservableCollection<RFSupplierPurchasesSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A missing FROMDATE, TODATE or STATUS triggers a rebuild from the current filters,
            // which also refreshes SELECTEDCARDS. The values used below are still read through
            // GetReportParameter.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
                dataParameters = GetDataParameters();

            // Fallbacks are the first day of the client's current month and the client's today,
            // e.g. a run on the 9th covers the 1st to the 9th.
            var defaultStartDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var defaultEndDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var status = GetReportParameter<PurchaseReportStatus>("STATUS");
            // The selected card ids go to the factory together with the dates and status.
            var selectedCardIds = GetReportParameter<IEnumerable<int>>("SELECTEDCARDS");

            var data = RFDataViewModelFactory.GetSupplierPurchaseSummaryViewModels(defaultStartDate, defaultEndDate, status, selectedCardIds);
            // The original-currency setting is taken at load time and copied onto each returned
            // row.
            var usingOriginalCurrency = ((ISupplierPurchaseFilterProperties)FilterPropertyProvider).IsUsingOriginalCurrency;
            data.SetIsUsingOriginalCurrencyForEachDataModel(usingOriginalCurrency);
            return new ObservableCollection<RFSupplierPurchasesSummaryDataModel>(data);

        }

        // ====================================== //
        // ======= Core Data Logic Part ========= //
        // ====================================== //

        protected override void OnSorting()
        {
            // A user sort without Supplier.CardName gets it inserted first, ascending: sorting by
            // Status becomes Supplier.CardName, then Status. If Supplier.CardName is already
            // present in any position or direction, the sort is left as chosen; with no sort at
            // all, DefaultSortingWhenNoSorting takes over.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Supplier.CardName"))
                {
                    //if the default sorting is not included in all sorting, add it in the first postition.
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Supplier.CardName", ListSortDirection.Ascending));
                }
            }
            else
                DefaultSortingWhenNoSorting();
        }

        /// <summary>
        /// This is the default sorting used when no sorting is applied.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Unlike the detail report, Status is sorted descending here and comes before date and
            // event.
            return new SortDescriptionCollection
            {
                new SortDescription("Supplier.CardName", ListSortDirection.Ascending),
                new SortDescription("Status", ListSortDirection.Descending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("EventId", ListSortDirection.Ascending)
            };

        }

        /// <summary>
        /// This property returns the ribbon view for the primary filters (month filter and report status).
        /// </summary>
        public override IPurchasePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                // Created once on first access and reused by every later caller.
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases.SupplierPurchaseFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// This property returns the view for the additional filters.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new SupplierPurchaseSummaryAdditionalFilters(this);
                }

                return _AdditionalFiltersView;
            }
        }

        public override BasePurchaseFilterProperties<RFSupplierPurchasesSummaryDataModel> FilterPropertyProvider
        {
            get
            {
                // The concrete type made here is what the as-casts in OnDataFiltersChanged and
                // GetDataParameters and the casts in SupplierPurchaseSummaryAdditionalFilters
                // depend on. With it, they do not get null or a wrong type.
                if (_filterPropertyProvider == null)
                {
                    _filterPropertyProvider = new SupplierPurchaseFilterProperties<RFSupplierPurchasesSummaryDataModel>();
                }
                return _filterPropertyProvider;
            }
        }

        public override BasePurchaseDataViewProperties<RFSupplierPurchasesSummaryDataModel> DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new SupplierPurchaseSummaryDataViewProperties();
                }

                return _dataViewProperties;
            }
        }

        /// <summary>
        /// Forwards the factory's local currency format unchanged.
        /// </summary>
        public ICurrencyFormat LocalCurrencyFormat => RFDataViewModelFactory.LocalCurrencyFormat;
    }
}
