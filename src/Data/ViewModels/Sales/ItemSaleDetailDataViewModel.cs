/*
 * Supplies the item sale detail report: it loads rows for a date range and sale status and keeps
 * them grouped by item number when sorted. Its ribbon view, additional-filters view, filter
 * property provider and data view properties are each created on first access and then cached. The
 * filter provider pairs the detail data model with RfItemSaleSummaryFilterProperties.
 */
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.OptionFlags;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ItemSaleDetailDataViewModel : BaseSaleDataViewModel<RFItemSaleDetailDataModel>
    {
        ItemSaleFilterRibbonView _primaryFilterView;
        ItemSaleDetailAdditionalFilters _AdditionalFiltersView;
        private NewItemSaleFilterProperties<RFItemSaleDetailDataModel, RfItemSaleSummaryFilterProperties> _filterPropertyProvider;
        private ItemSaleDetailDataViewProperties _dataViewProperties;

        /// <summary>
        /// Key string, with the same value as the activity detail view model's constant of this
        /// name.
        /// </summary>
        public const string PRINT_CARD_TOTALS = "PrintCardTotals";

        public ItemSaleDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams) : base(context, saleParams)
        {}

        protected override ObservableCollection<RFItemSaleDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When null or missing any of FROMDATE, TODATE or STATUS, dataParameters is replaced
            // by GetDataParameters(); the values are then read through GetReportParameter with
            // defaults.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("STATUS"))
            {
                dataParameters = GetDataParameters();
            }

            // Defaults span the first day of the client's current month through today, e.g. on the
            // 9th the range runs from the 1st to the 9th.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var status = GetReportParameter<SaleReportStatus>("STATUS");
            
            // Only the date range and status go to the factory; unlike the activity detail view
            // model, no filter lists are passed.
            return new ObservableCollection<RFItemSaleDetailDataModel>(RFDataViewModelFactory.GetItemSaleDetailViewModels(fromDate, toDate, status));
        }

        /// <summary>
        /// Item number comes first, then customer card name, date and event id, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
                       {
                           new SortDescription("Line.Item.ItemNumber", ListSortDirection.Ascending),
                           new SortDescription("Customer.CardName", ListSortDirection.Ascending),
                           new SortDescription("DateOccurred", ListSortDirection.Ascending),
                           new SortDescription("EventId", ListSortDirection.Ascending)
                       };
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // If the user sorts but not by Line.Item.ItemNumber, an ascending item-number sort
                // is inserted first. For example, a sort on Customer.CardName becomes item number,
                // then card name. An existing item-number sort keeps its position and direction.
                var haveSort = DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Line.Item.ItemNumber");
                if (!haveSort)
                {
                    DataCollectionView.SortDescriptions.Insert(0, new System.ComponentModel.SortDescription("Line.Item.ItemNumber", System.ComponentModel.ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                // Each view receives this view model, is created once and is then reused.
                return this._primaryFilterView ?? (_primaryFilterView = new ItemSaleFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _AdditionalFiltersView ?? (_AdditionalFiltersView = new ItemSaleDetailAdditionalFilters(this));
            }
        }

        public override BaseSaleFilterProperties<RFItemSaleDetailDataModel> FilterPropertyProvider
        {
            get
            {
                return this._filterPropertyProvider ?? (this._filterPropertyProvider = new NewItemSaleFilterProperties<RFItemSaleDetailDataModel, RfItemSaleSummaryFilterProperties>());
            }
        }

        public override BaseSaleDataViewProperties<RFItemSaleDetailDataModel> DataViewProperties
        {
            get
            {
                return this._dataViewProperties ?? (this._dataViewProperties = new ItemSaleDetailDataViewProperties());
            }
        }
    }
}
