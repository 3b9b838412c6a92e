/*
 * Supplies the rows and grouping for the items list summary report. GetDataModels lets report
 * parameters override the filter properties, asks RFDataViewModelFactory for the rows, and keeps
 * the multiple-locations flag and the custom list and field models that come with them. OnSorting
 * and OnDataCollectionRegenerated then call PreSetModel, which fills each row's group, its two
 * display columns and the price to show. Grouping and sorting therefore depend on
 * HasMultipleLocations, the GroupBy setting and the selling price type. The filter and view
 * property objects are created lazily and shared between the typed and base properties.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class ItemsListSummaryDataViewModel : ReportDataViewModel<RFItemsListSummaryDataModel>, ICustomFieldAndListDataModel
    {
        /// <summary>
        /// Set from the factory on a first run with no data, and otherwise from each result
        /// GetDataModels receives. It decides both the grouping used and the default sort.
        /// </summary>
        public bool HasMultipleLocations { get; private set; }

        public IRFCustomListDataModel CustomListDataModel { get; private set; }

        public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }

        #region Constructor

        public ItemsListSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection itemsListParams)
            : base(context, itemsListParams)
        {
        }

        #endregion

        public const string GroupBy = "GroupBy";

        private ItemsListSummaryAdditionalFilters _additionalFiltersView;

        private IRibbonControl _primaryFilterView;

        private ItemsListSummaryDataViewProperties _dataViewProperties;

        private ItemsListSummaryFilterProperties _filterProperties;

        protected override void OnBeforeDataCollectionViewInitilaised()
        {
            // Only a first run with no data takes the flag from the factory; after that the value
            // comes from the loaded data in GetDataModels.
            if (!FirstRunWithNoData)
            {
                return;
            }

            HasMultipleLocations = RFDataViewModelFactory.IsMultipleLocations;
        }

        protected override ObservableCollection<RFItemsListSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Report parameters override the current filters only when present: a non-empty item
            // list, a non-null zero-quantity flag, or an IncludeItems value other than the enum's
            // default. An absent or empty parameter leaves the existing filter as it is.
            var itemList = GetReportParameter<IEnumerable<int>>("ItemList");
            if (itemList != null && itemList.Any())
            {
                FilterPropertyProvider.ItemsFilters = itemList;
            }

            var includeZeroQuantity = GetReportParameter<bool?>("IncludeZeroQuantity");
            if (includeZeroQuantity != null)
            {
                FilterPropertyProvider.IncludeZeroQuantities = includeZeroQuantity.Value;
            }

            var includeItems = GetReportParameter<IncludeItems>("IncludeItems");
            // Because the value is compared with default(IncludeItems), the enum's zero value can
            // never be forced through this parameter.
            if (includeItems != default(IncludeItems))
            {
                FilterPropertyProvider.IncludeItems = includeItems;
            }

            // The factory receives the whole FilterProperties object, including the item filter
            // group wrapped by FilterPropertyProvider.ItemFilterGroup.
            var data = RFDataViewModelFactory.GetItemsListSummaryViewModels(FilterPropertyProvider.FilterProperties);
            HasMultipleLocations = data.HasMultipleLocations;
            // The result must be an RFCompositeDataModel<RFItemsListSummaryDataModel>; any other
            // type makes these casts throw InvalidCastException.
            CustomListDataModel = ((RFCompositeDataModel<RFItemsListSummaryDataModel>)data).CustomListDataModel;
            CustomFieldDataModel = ((RFCompositeDataModel<RFItemsListSummaryDataModel>)data).CustomFieldDataModel;
            return new ObservableCollection<RFItemsListSummaryDataModel>(data);
        }

        protected override void OnSorting()
        {
            // With one location, rows are always grouped by location whatever GroupBy says. Only
            // with several locations is the chosen GroupBy used.
            var groupByType = HasMultipleLocations ? DataViewProperties.GroupBy : ItemGroupBy.Location;

            // When sorts exist and there are several locations, the group key columns are added in
            // front if missing, so the rows of one group stay together; sorts already listed are
            // not moved. For example, GroupBy Item with a single sort on CurrentPrice becomes
            // ItemNumber, ItemName, CurrentPrice.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (HasMultipleLocations)
                {
                    var isLocationGroupBy = DataViewProperties.GroupBy == ItemGroupBy.Location;

                    var firstSortProperty = isLocationGroupBy ? "Location.Identifier" : "ItemNumber";
                    if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != firstSortProperty))
                    {
                        DataCollectionView.SortDescriptions.Insert(0, new SortDescription(firstSortProperty, ListSortDirection.Ascending));
                    }

                    var secondSortProperty = isLocationGroupBy ? "Location.Name" : "ItemName";
                    if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != secondSortProperty))
                    {
                        DataCollectionView.SortDescriptions.Insert(1, new SortDescription(secondSortProperty, ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }

            // Runs whether or not sorts existed, so each row's group, display columns and price
            // follow the current settings.
            PreSetModel(DataCollectionView, groupByType, FilterPropertyProvider.SellingPriceType);
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // With several locations the sort follows the group key (item number and name, or
            // location identifier and name), then the display columns inside each group. With one
            // location rows are grouped by location, so ItemNumberOrLocationId holds the item
            // number and is the only sort.
            if (HasMultipleLocations)
            {
                var isLocationGroupBy = (DataViewProperties.GroupBy == ItemGroupBy.Location);
                return new SortDescriptionCollection
                {
                    new SortDescription(isLocationGroupBy ? "Location.Identifier" : "ItemNumber", ListSortDirection.Ascending),
                    new SortDescription(isLocationGroupBy ? "Location.Name" : "ItemName", ListSortDirection.Ascending),

                    new SortDescription("ItemNumberOrLocationId", ListSortDirection.Ascending),
                    new SortDescription("ItemNameOrLocationName", ListSortDirection.Ascending)
                };
            }
            return new SortDescriptionCollection
            {
                new SortDescription("ItemNumberOrLocationId", ListSortDirection.Ascending)
            };
        }

        #region Overrides

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // Created on first use and then reused, so the same additional filters view model
                // serves every later access.
                return _additionalFiltersView ?? (_additionalFiltersView = new ItemsListSummaryAdditionalFilters(this));
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ?? (_primaryFilterView = new ItemsListSummaryFilterRibbonView(this));
            }
        }

        /// <summary>
        /// Returns the same lazily created instance as DataViewProperties, so base class code and
        /// this class work on one object.
        /// </summary>
        public override ReportDataViewProperties<RFItemsListSummaryDataModel> BaseDataViewProperties { get { return DataViewProperties; } }

        public ItemsListSummaryDataViewProperties DataViewProperties
        {
            get { return _dataViewProperties ?? (_dataViewProperties = new ItemsListSummaryDataViewProperties()); }
        }

        /// <summary>
        /// As with BaseDataViewProperties, the base class gets the same instance that
        /// FilterPropertyProvider returns.
        /// </summary>
        public override ReportFilterProperties<RFItemsListSummaryDataModel> BaseFilterProperties { get { return FilterPropertyProvider; } }

        public ItemsListSummaryFilterProperties FilterPropertyProvider
        {
            get { return _filterProperties ?? (_filterProperties = new ItemsListSummaryFilterProperties()); }
        }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            // Uses the same grouping choice as OnSorting. PreSetModel refills each regenerated
            // row, and Refresh makes the view reapply its sorting and grouping to the new values.
            var groupByType = HasMultipleLocations ? DataViewProperties.GroupBy : ItemGroupBy.Location;
            PreSetModel(DataCollectionView, groupByType, FilterPropertyProvider.SellingPriceType);
            DataCollectionView.Refresh();
        }

        #endregion

        private void PreSetModel(IEnumerable models, ItemGroupBy groupBy, SellPriceType priceType)
        {
            // Every element must be an RFItemsListSummaryDataModel, or the cast in the loop throws
            // InvalidCastException.
            foreach (RFItemsListSummaryDataModel model in models)
            {
                // Grouping by item builds the group from the row and shows its location in the
                // display columns. Grouping by location does the reverse, building the group from
                // the location and showing the item; for example, GroupBy Location puts
                // model.ItemNumber into ItemNumberOrLocationId.
                if (groupBy == ItemGroupBy.Item)
                {
                    model.GroupBy = new RFItemsListGroupDataModel(model);
                    model.ItemNumberOrLocationId = model.Location.Identifier;
                    model.ItemNameOrLocationName = model.Location.Name;
                }
                else
                {
                    model.GroupBy = new RFItemsListGroupDataModel(model.Location);
                    model.ItemNumberOrLocationId = model.ItemNumber;
                    model.ItemNameOrLocationName = model.ItemName;
                }

                // Price types other than the three listed leave CurrentPrice as it was.
                switch (priceType)
                {
                    case SellPriceType.AsRecorded: model.CurrentPrice = model.CurrentPriceAsRecorded; break;
                    case SellPriceType.TaxInclusive: model.CurrentPrice = model.CurrentPriceTaxInclusive; break;
                    case SellPriceType.TaxExclusive: model.CurrentPrice = model.CurrentPriceTaxExclusive; break;
                }
            }
        }
    }

    public class ItemsListSummaryAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemsListSummaryDataViewModel, ItemsListSummaryAdditionalFilterView>
    {
        public ItemsListSummaryAdditionalFilters(ItemsListSummaryDataViewModel dvm) : base(dvm) { }

        /// <summary>
        /// Binds each of the three custom list descriptors of the shared item filter group to its
        /// mapping key in the additional filter view. Committed values therefore land in the filter
        /// properties that GetDataModels passes to the factory.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var models = new ResultCommittingList();

            var itemFilterGroup = DataViewModel.FilterPropertyProvider.ItemFilterGroup;

            models.Set(itemFilterGroup, obj => obj.CustomListDesc1, ItemsListSummaryAdditionalFilterView.MappingKeys.CustomList1);
            models.Set(itemFilterGroup, obj => obj.CustomListDesc2, ItemsListSummaryAdditionalFilterView.MappingKeys.CustomList2);
            models.Set(itemFilterGroup, obj => obj.CustomListDesc3, ItemsListSummaryAdditionalFilterView.MappingKeys.CustomList3);
            return models;
        }
    }
}
