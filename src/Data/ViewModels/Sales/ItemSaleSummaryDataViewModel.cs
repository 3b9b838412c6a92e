/*
 * Loads and presents item sale summary rows. GetDataModels reads the date range and status
 * parameters, writes the chosen grouping into the filter properties, and fetches rows plus custom
 * list and custom field models from RFDataViewModelFactory. The GroupBy value of
 * ItemSaleSummaryDataViewProperties also drives sort order. The multiple-locations flag decides
 * whether location takes part in grouping and sorting. The filter views, the filter provider and
 * the view properties are each created on first access and then reused.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ItemSaleSummaryDataViewModel : BaseSaleDataViewModel<NewRFItemSaleSummaryDataModel>
    {
        private ItemSaleFilterRibbonView _primaryFilterView;
        private ItemSaleSummaryAdditionalFilters _additionalFiltersView;
        private NewItemSaleFilterProperties<NewRFItemSaleSummaryDataModel, RfItemSaleSummaryFilterProperties> _filterPropertyProvider;
        private ItemSaleSummaryDataViewProperties _dataViewProperties;

        public ItemSaleSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams) : base(context, saleParams) { }

        /// <summary>
        /// When parameters are null or lack any of FROMDATE, TODATE or STATUS, GetDataParameters
        /// runs first. Missing dates still fall back to the defaults below. A client today in
        /// mid-month gives a range from the first of that month to today.
        /// </summary>
        protected override ObservableCollection<NewRFItemSaleSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE") ||
                !dataParameters.ContainsKey("STATUS"))
                GetDataParameters();

            DateTime fromDate = GetReportParameter("FROMDATE",
                DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var status = GetReportParameter<SaleReportStatus>("STATUS");

            // The cast matches the concrete type that FilterPropertyProvider creates below. A
            // different provider type would throw here.
            var filterProperties = ((NewItemSaleFilterProperties<NewRFItemSaleSummaryDataModel, RfItemSaleSummaryFilterProperties>)FilterPropertyProvider).FilterProperties;
            // The grouping must be written before the factory call, because the same
            // filterProperties object is passed to it.
            filterProperties.ItemGroupBy = GetGroupByType();

            var result = Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetItemSaleSummaryViewModels(fromDate, toDate,
                status, filterProperties);

            // Both models are replaced on every load, so they always belong to the latest result.
            CustomListDataModel = result.CustomListDataModel;
            CustomFieldDataModel = result.CustomFieldDataModel;
            return new ObservableCollection<NewRFItemSaleSummaryDataModel>(result);
        }

        /// <summary>
        /// Maps the view's ItemGroupBy onto the API enum of the same name. With a single location
        /// the saved choice is ignored and Item is returned. A value matching no case also falls
        /// through to Item.
        /// </summary>
        private VALNEVIK.Huxley.Report.API.FilterProperties.ItemGroupBy GetGroupByType()
        {
            if (Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.IsMultipleLocations)
            {
                // The cast throws if BaseDataViewProperties is not an
                // ItemSaleSummaryDataViewProperties.
                switch (((ItemSaleSummaryDataViewProperties)BaseDataViewProperties).GroupBy)
                {
                    case VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ItemGroupBy.Item:
                        return VALNEVIK.Huxley.Report.API.FilterProperties.ItemGroupBy.Item;
                    case VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ItemGroupBy.Location:
                        return VALNEVIK.Huxley.Report.API.FilterProperties.ItemGroupBy.Location;
                    case VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ItemGroupBy.OnlyItem:
                        return VALNEVIK.Huxley.Report.API.FilterProperties.ItemGroupBy.OnlyItem;
                }
            }
            return VALNEVIK.Huxley.Report.API.FilterProperties.ItemGroupBy.Item;
        }

        /// <summary>
        /// Inserts the grouping keys ahead of the user's sort. For example, with GroupBy Location,
        /// several locations and a user sort on one column, the order becomes Location.Identifier,
        /// Item.ItemNumber, then that column. A key already in the list is left where it is.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                ItemGroupBy sortBy = ((ItemSaleSummaryDataViewProperties)DataViewProperties).GroupBy;
                string sortProperty1St = sortBy == VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ItemGroupBy.Location
                    ? "Location.Identifier"
                    : "Item.ItemNumber";

                string sortProperty2Nd = sortBy == VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ItemGroupBy.Location
                    ? "Item.ItemNumber"
                    : "Location.Identifier";


                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty1St))
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription(sortProperty1St, ListSortDirection.Ascending));

                // The second key is only inserted when several locations exist. With a single
                // location and Item grouping, only Item.ItemNumber is ensured.
                if (Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.IsMultipleLocations)
                {
                    if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == sortProperty2Nd))
                        DataCollectionView.SortDescriptions.Insert(1, new SortDescription(sortProperty2Nd, ListSortDirection.Ascending));
                }
            }
            else
                DefaultSortingWhenNoSorting();
        }

        /// <summary>
        /// The default order does not depend on GroupBy: item number, then location identifier when
        /// several locations exist, then customer card name.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sorting = new SortDescriptionCollection()
            {
                new SortDescription("Item.ItemNumber",
                    ListSortDirection.Ascending)
            };
            
            if (Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.IsMultipleLocations)
            {
                sorting.Add(new SortDescription("Location.Identifier",
                    ListSortDirection.Ascending));
            }
            sorting.Add(new SortDescription("Customer.CardName",
                ListSortDirection.Ascending));
            
            return sorting;
        }

        /// <summary>
        /// The filter views are built once, bound to this view model, and the same instance is
        /// returned thereafter.
        /// </summary>
        public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
            => _primaryFilterView ?? (_primaryFilterView = new ItemSaleFilterRibbonView(this));

        public override IReportAdditionalFiltersView AdditionalFiltersView
            => _additionalFiltersView ?? (_additionalFiltersView = new ItemSaleSummaryAdditionalFilters(this));

        /// <summary>
        /// This concrete type is the one GetDataModels casts to, so the two must change together.
        /// </summary>
        public override BaseSaleFilterProperties<NewRFItemSaleSummaryDataModel> FilterPropertyProvider
            => _filterPropertyProvider ?? (_filterPropertyProvider = new NewItemSaleFilterProperties<NewRFItemSaleSummaryDataModel, RfItemSaleSummaryFilterProperties>());

        public override BaseSaleDataViewProperties<NewRFItemSaleSummaryDataModel> DataViewProperties
            => _dataViewProperties ?? (_dataViewProperties = new ItemSaleSummaryDataViewProperties());
    }

    /// <summary>
    /// Serializes only GroupBy through ISerializable. GetObjectData does not write the base
    /// grand-total and footer settings, so after deserialization they hold their field initializer
    /// values.
    /// </summary>
    [Serializable]
    public class ItemSaleSummaryDataViewProperties : BaseSaleDataViewProperties<NewRFItemSaleSummaryDataModel>, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// A new instance holds the enum's default value until ResetFilters or the setter assigns
        /// one.
        /// </summary>
        private ItemGroupBy _groupBy;

        public ItemSaleSummaryDataViewProperties(){}

        public ItemSaleSummaryDataViewProperties(System.Runtime.Serialization.SerializationInfo oInfo,
            System.Runtime.Serialization.StreamingContext oContext)
        {
            // GetValue throws a SerializationException when the stream has no GroupBy entry.
            GroupBy = (ItemGroupBy) oInfo.GetValue("GroupBy", typeof(ItemGroupBy));
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo oInfo,
            System.Runtime.Serialization.StreamingContext context)
        {
            oInfo.AddValue("GroupBy", GroupBy);
        }

        public override void ResetFilters()
        {
            base.ResetFilters();
            // After the base reset, grouping returns to Item, which is the value HasFilters treats
            // as unfiltered.
            GroupBy = ItemGroupBy.Item;
        }

        /// <summary>
        /// Only a grouping other than Item counts as a filter here; Location, for example, yields
        /// true. The base display switches are not considered.
        /// </summary>
        public override bool HasFilters => GroupBy != ItemGroupBy.Item;

        public ItemGroupBy GroupBy
        {
            get => _groupBy;
            set => _groupBy = value;
        }
    }
}
