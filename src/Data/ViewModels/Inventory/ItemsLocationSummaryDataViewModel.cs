/*
 * Supplies the item-by-location summary report with its rows, its sort order and its filters. Rows
 * come from the factory with no parameters, so every load returns the same full set, which is then
 * sorted by item and then by location. The ribbon view, the filter properties and the
 * additional-filters window view model are each created once on first access and given this view
 * model. The filter properties combine item and location id lists, an inactive flag and three
 * custom-list texts into one predicate. The additional-filters class writes the window's three
 * custom-list results into the same ItemFilterGroup that the predicate reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Item-location summary report view model; its filter parts are created lazily and then
    /// shared, so the ribbon, the window and the predicate builder all act on one set of filter
    /// values.
    /// </summary>
    public class ItemsLocationSummaryDataViewModel : ReportDataViewModel<RFItemsLocationSummaryDataModel>
    {
        #region Fields

        /// <summary>
        /// Each of these three fields is filled on first read of its property and reused afterwards
        /// for the life of this view model.
        /// </summary>
        private IRibbonControl _primaryFiltersView;
        private ItemsLocationSummaryFilterProperties _itemsLocationSummaryProperties;
        private ItemsLocationSummaryAdditionalFilters _additionalFiltersView;

        #endregion

        #region Constructors

        public ItemsLocationSummaryDataViewModel(RFDataParameterCollection dataParameters) : base(dataParameters)
        {
            bool isSampling = PresumeReportIsSampling;
        }

        #endregion

        #region  Overrides

        /// <summary>
        /// Gets a collection of data models that are then used to populate the primary collection that is displayed 
        /// on the report.
        /// </summary>
        /// <param name="dataParameters">The ready data parameters that define the view model's data to be loaded.</param>
        /// <returns>A collection of data models.</returns>
        protected override ObservableCollection<RFItemsLocationSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The dataParameters argument is not consulted, so every row the factory returns is
            // loaded on each call.
            var itemsLookUpModels = RFDataViewModelFactory.GetItemsLocationSummaryDataModels();
            return new ObservableCollection<RFItemsLocationSummaryDataModel>(itemsLookUpModels);
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // An empty collection, as this report takes no load parameters such as dates or
            // status.
            return new RFDataParameterCollection();
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {

            // All ascending: item number, item name, item id, then location identifier, name and
            // id; the first two paths go through the nested grouping model so rows cluster by
            // item.
            return new SortDescriptionCollection
            {
                new SortDescription("ItemsLocationSummaryHeaderGroupingDataModel.ItemNumber", ListSortDirection.Ascending),
                new SortDescription("ItemsLocationSummaryHeaderGroupingDataModel.ItemName", ListSortDirection.Ascending),
                new SortDescription("ItemId", ListSortDirection.Ascending),
                new SortDescription("LocationIdentifier", ListSortDirection.Ascending),
                new SortDescription("LocationName", ListSortDirection.Ascending),
                new SortDescription("LocationId", ListSortDirection.Ascending),
            };
        }

        protected override void OnSorting()
        {
            // With a user sort, item number and name are put at positions 0 and 1 so rows stay
            // grouped by item; e.g. a user sort on LocationName descending becomes ItemNumber asc,
            // ItemName asc, LocationName desc.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                var defaultList = DataCollectionView.SortDescriptions.Union(GetDefaultSorting());
                DataCollectionView.SortDescriptions.Insert(0, new SortDescription("ItemsLocationSummaryHeaderGroupingDataModel.ItemNumber", ListSortDirection.Ascending));
                DataCollectionView.SortDescriptions.Insert(1, new SortDescription("ItemsLocationSummaryHeaderGroupingDataModel.ItemName", ListSortDirection.Ascending));
            }
            else
            {
                // No user sort at all, so the base default handling decides the order.
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// View for the ribbon filters that are used to refine and sort the collection.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            // Created on first read with this view model passed in, then the same instance is
            // returned each time.
            get { return _primaryFiltersView ?? (_primaryFiltersView = new ItemsLocationSummaryFilterRibbonView(this)); }
        }

        /// <summary>
        /// Provides properties that can store the current filter values. A full collection of stored properties are used
        /// when exporting the report.
        /// </summary>
        public ItemsLocationSummaryFilterProperties FilterPropertyProvider
        {
            get { return _itemsLocationSummaryProperties ?? (_itemsLocationSummaryProperties = new ItemsLocationSummaryFilterProperties(this)); }
        }

        /// <summary>
        /// The view model that provides filtering for the view model data through a separate filter (non-visible) window.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView = new ItemsLocationSummaryAdditionalFilters(this)); }
        }

        public override ReportFilterProperties<RFItemsLocationSummaryDataModel> BaseFilterProperties
        {
            // Returns the same object as FilterPropertyProvider, so base-class filtering and this
            // class's own code share one set of values.
            get { return FilterPropertyProvider; }
        }

        #endregion
    }

    /// <summary>
    /// Serializable holder of the current filter values; each filter property is marked as a quick
    /// filter or an additional filter.
    /// </summary>
    [Serializable]
    public class ItemsLocationSummaryFilterProperties : ReportFilterProperties<RFItemsLocationSummaryDataModel>
    {
        #region  Fields

        private ItemFilterGroup _itemFilterGroup = null;

        #endregion
        #region Constructor

        public ItemsLocationSummaryFilterProperties(ItemsLocationSummaryDataViewModel dataViewModel)
        {
            // Starts with inactive rows excluded, matching the state ResetFilters returns to.
            IncludeInActive = false;
        }

        #endregion

        #region Overrides

        public override void ResetFilters()
        {
            // Null, not an empty list, means no filter; an empty non-null list would match no
            // rows.
            ItemsFilters = null;
            LocationsFilters = null;
            IncludeInActive = false;
            // The group is reset in place rather than replaced, since ItemFilterGroup has no
            // setter and the window's committing list is built from this same object.
            ItemFilterGroup.Reset();
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs each active filter; e.g. ItemsFilters {5,
        /// 7}, no location list, IncludeInActive false and CustomListDesc2 "Red" pass only active
        /// rows with ItemId 5 or 7 and CustomList2 equal to "Red".
        /// </summary>
        protected override Expression<Func<RFItemsLocationSummaryDataModel, bool>> BuildFilters()
        {
            //Setup the predicate. It contains all of the relevant filters to apply
            var predicate = PredicateBuilder.True<RFItemsLocationSummaryDataModel>();

            if (ItemsFilters != null)
            {
                // The lambda reads ItemsFilters through this object, so it sees the property's
                // value at the time the predicate is evaluated, not when it was built.
                predicate = predicate.And(a => ItemsFilters.Contains(a.ItemId));
            }

             if (LocationsFilters != null)
            {
                predicate = predicate.And(a => LocationsFilters.Contains(a.LocationId));
            }

            if (!IncludeInActive)
            {
                // Inactive rows are dropped unless IncludeInActive is set.
                predicate = predicate.And(a => a.IsActive == true);
            }

            #region Item Filter Group

            // The getter creates the group when it is missing, so this check always passes.
            if (ItemFilterGroup != null)
            {
                // A null or empty description skips that filter; a non-empty one needs an exact,
                // case-sensitive match with the row's field.
                if (!String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
                {
                    predicate = predicate.And(a => a.CustomList1 == this.ItemFilterGroup.CustomListDesc1);
                }

                if (!String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(a => a.CustomList2 == this.ItemFilterGroup.CustomListDesc2);
                }

                if (!String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(a => a.CustomList3 == this.ItemFilterGroup.CustomListDesc3);
                }                
            }

            #endregion

            return predicate;
        }

        #endregion

        #region Properties

        [ReportFilterProperty(ReportFilterType.QuickFilter)]
        public IEnumerable<int> ItemsFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.QuickFilter)]
        public IEnumerable<int> LocationsFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.QuickFilter)]
        public bool IncludeInActive { get; set; }

        #region Item Filter Group Provider

        /// <summary>
        /// Created on first read and never replaced; the additional-filters window commits its
        /// results into this object.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public ItemFilterGroup ItemFilterGroup
        {
            get 
            {
                if(_itemFilterGroup == null)
                {
                    _itemFilterGroup = new ItemFilterGroup();
                }
                return _itemFilterGroup;
            }
        }

        #endregion

        #endregion

        #region Has Filters Flags

        public override bool HasFilters
        {
            get
            {
                // True when any filter differs from its reset state; IncludeInActive counts when
                // true because false is the default.
                return ItemsFilters != null || LocationsFilters != null || IncludeInActive || !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1) || !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2) || !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3);
            }
        }

        #endregion
    }

    /// <summary>
    /// Links the additional-filters window's result keys to the shared item filter group.
    /// </summary>
    public class ItemsLocationSummaryAdditionalFilters : AdditionalFiltersWindowViewModelBase<ItemsLocationSummaryDataViewModel, ItemsLocationSummaryAdditionalFilterView>
    {
        public ItemsLocationSummaryAdditionalFilters(ItemsLocationSummaryDataViewModel dvm) : base(dvm)
        { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var resultCommittingList = new ResultCommittingList();

            // Taken from FilterPropertyProvider so committed values land in the object
            // BuildFilters reads.
            var itemFilterGroup = DataViewModel.FilterPropertyProvider.ItemFilterGroup;

            // Each Set pairs one group property with one view mapping key, here CustomList1 to
            // CustomListDesc1, and likewise for 2 and 3.
            resultCommittingList.Set(itemFilterGroup, obj => obj.CustomListDesc1,
                ItemsLocationSummaryAdditionalFilterView.MappingKeys.CustomList1);

            resultCommittingList.Set(itemFilterGroup, obj => obj.CustomListDesc2,
                ItemsLocationSummaryAdditionalFilterView.MappingKeys.CustomList2);

            resultCommittingList.Set(itemFilterGroup, obj => obj.CustomListDesc3,
                ItemsLocationSummaryAdditionalFilterView.MappingKeys.CustomList3);

            return resultCommittingList;
        }
    }
}
