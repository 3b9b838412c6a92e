/*
 * Loads and presents the supplier purchase detail report: rows are fetched through
 * RFDataViewModelFactory for a date range and status, then shown sorted with the supplier name
 * first. The filter ribbon, additional filters, filter properties and display properties are each
 * created on first access and then reused. The additional filters and the filter-change handler
 * rely on the filter properties being SupplierPurchaseFilterProperties. Each load also replaces
 * the custom list and field details and stamps every row with the current original-currency
 * setting, and the grand-total flag is recomputed whenever the data filters change.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using System;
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

    public class SupplierPurchaseDetailDataViewModel 
        : BasePurchaseDataViewModel<RFSupplierPurchasesDetailDataModel>, ICustomFieldAndListDataModel
    {
        private VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases.SupplierPurchaseFilterRibbonView _primaryFilterView;

        private SupplierPurchaseDetailAdditionalFilters _additionalFiltersView;
        private SupplierPurchaseFilterProperties<RFSupplierPurchasesDetailDataModel> _filterPropertyProvider;
        private SupplierPurchaseDetailDataViewProperties _dataViewProperties;

        /// <summary>
        /// The grand total starts from the product rule alone; the multi-currency case is only
        /// added once DataFiltersChanged fires. DataViewProperties is created on first use, so it
        /// can be set from here.
        /// </summary>
        public SupplierPurchaseDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection purchaseParams) : base(context, purchaseParams)
        {
            DataViewProperties.ShowGrandTotal = ShowGrandTotalForProduct();
            DataFiltersChanged += OnDataFiltersChanged;
        }

        private void OnDataFiltersChanged(Object sender, EventArgs e)
        {
            // Grand totals show when the product rule allows them, or under multi-currency when
            // IsSingleCurrencyOrSingleCard holds. For example, product rule false, multi-currency
            // on and that flag true gives true. The as-cast does not yield null because this
            // class's FilterPropertyProvider getter creates SupplierPurchaseFilterProperties.
            DataViewProperties.ShowGrandTotal = ShowGrandTotalForProduct() ||
                                                (RFDataViewModelFactory.UseMultiCurrency &&
                                                 (FilterPropertyProvider as SupplierPurchaseFilterProperties<RFSupplierPurchasesDetailDataModel>).IsSingleCurrencyOrSingleCard);
        }

        /// <summary>
        /// Key under which SupplierPurchaseDetailDataViewProperties writes and reads
        /// PrintItemTotals; both sides must use the same value for a saved setting to be read back.
        /// </summary>
        public const string PRINT_ITEM_TOTALS = "PrintItemTotals";

        protected override ObservableCollection<RFSupplierPurchasesDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When any of the three required keys is missing, GetDataParameters is called first;
            // the values below come from GetReportParameter, not from the dataParameters argument.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
                GetDataParameters();

            // Missing dates fall back to the first day of the client's current month and the
            // client's today, e.g. a run on the 17th covers the 1st to the 17th.
            var defaultStartDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var defaultEndDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var status = GetReportParameter<PurchaseReportStatus>("STATUS");

            var compositeDm = RFDataViewModelFactory.GetSupplierPurchaseDetailViewModels(defaultStartDate, defaultEndDate, status);

            // The custom list and field details are replaced on every load and stay null until the
            // first one.
            CustomListDataModel = compositeDm.CustomListDataModel;
            CustomFieldDataModel = compositeDm.CustomFieldDataModel;
            // The original-currency setting is taken from the filter properties at load time and
            // copied onto each row.
            var usingOriginalCurrency = ((ISupplierPurchaseFilterProperties)FilterPropertyProvider).IsUsingOriginalCurrency;
            compositeDm.SetIsUsingOriginalCurrencyForEachDataModel(usingOriginalCurrency);
            return new ObservableCollection<RFSupplierPurchasesDetailDataModel>(compositeDm);
        }


        #region Implementation of ICustomFieldAndListDataModel

        /// <summary>
        /// Details of the custom lists of the loaded report data
        /// </summary>
        public IRFCustomListDataModel CustomListDataModel { get; private set; }

        /// <summary>
        /// Details of the custom fields of the loaded report data
        /// </summary>
        public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }

        #endregion

        // ====================================== //
        // ======= Core Data Logic Part ========= //
        // ====================================== //
        
        protected override void OnSorting()
        {
            // A user sort without Supplier.CardName gets it inserted at position 0, so rows stay
            // grouped by supplier: sorting by DateOccurred becomes Supplier.CardName ascending,
            // then DateOccurred. A sort already on Supplier.CardName, in any position or
            // direction, is left untouched.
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
            // Used when nothing is sorted; the supplier name leads here too, matching the column
            // that OnSorting forces in.
            return new SortDescriptionCollection
            {
                new SortDescription("Supplier.CardName", ListSortDirection.Ascending),
                new SortDescription("EventId", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("Line.UnitCount", ListSortDirection.Ascending)
            };
        }

        public override IPurchasePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                // Created on first access and then reused, so every caller shares one ribbon bound
                // to this view model.
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases.SupplierPurchaseFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFiltersView == null)
                {
                    _additionalFiltersView = new SupplierPurchaseDetailAdditionalFilters(this);
                }

                return _additionalFiltersView;
            }
        }

        public override BasePurchaseFilterProperties<RFSupplierPurchasesDetailDataModel> FilterPropertyProvider
        {
            get
            {
                if (_filterPropertyProvider == null)
                {
                    // The concrete SupplierPurchaseFilterProperties created here is what the casts
                    // in OnDataFiltersChanged and SupplierPurchaseDetailAdditionalFilters depend
                    // on.
                    _filterPropertyProvider = new SupplierPurchaseFilterProperties<RFSupplierPurchasesDetailDataModel>();
                }
                return _filterPropertyProvider;
            }
        }

        public override BasePurchaseDataViewProperties<RFSupplierPurchasesDetailDataModel> DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new SupplierPurchaseDetailDataViewProperties();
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
