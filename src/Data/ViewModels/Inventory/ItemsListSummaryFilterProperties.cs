/*
 * Holds the filter and view settings for the items list summary report.
 * ItemsListSummaryFilterProperties maps each option onto the FilterProperties object held by its
 * base class. It lazily wraps that object's ItemFilterGroup in an ItemsListSummaryFilterGroup, so
 * the custom list descriptors live in the same filter state. HasFilters compares each option with
 * the defaults set in the constructor and ResetFilters. ItemsListSummaryDataViewProperties carries
 * the grouping choice and serializes only that value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.API.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.DataModels.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class ItemsListSummaryFilterProperties : ReportFilterProperties<RFItemsListSummaryDataModel, RfItemListSummaryFilterProperties>
    {
        private ItemsListSummaryFilterGroup _filterGroup;
        #region Constructor

        public ItemsListSummaryFilterProperties()
        {
            // The product code is set only here. ResetFilters leaves it alone, so it survives
            // every reset.
            FilterProperties.Product = RFDataViewModelFactory.ProductProfile.ProductCode;
            // Zero quantities are excluded by default, so HasFilters treats IncludeZeroQuantities
            // true as a filter. These defaults must match ResetFilters and HasFilters.
            IncludeZeroQuantities = false;
            SellingPriceType = SellPriceType.AsRecorded;
            ItemsFilters = null;
            IncludeItems = IncludeItems.All;
            SupplierFilters = null;
        }
        public override void ResetFilters()
        {
            // Clears the custom list descriptors before the other options return to their
            // constructor defaults.
            ItemFilterGroup.Reset();
            IncludeZeroQuantities = false;
            SellingPriceType = SellPriceType.AsRecorded;
            ItemsFilters = null;
            IncludeItems = IncludeItems.All;
            SupplierFilters = null;
        }

        #endregion

        #region Filter Properties

        protected override System.Linq.Expressions.Expression<Func<RFItemsListSummaryDataModel, bool>> BuildFilters()
        {
            // The predicate starts from PredicateBuilder.True and no clauses are added; the
            // options below act only through FilterProperties.
            return PredicateBuilder.True<RFItemsListSummaryDataModel>();
        }

        public override bool HasFilters
        {
            get
            {
                // True when any option differs from its default. That means zero quantities
                // included, a non-null item or supplier list (even an empty one), a price type
                // other than AsRecorded, IncludeItems other than All, or any non-empty custom list
                // descriptor.
                return base.HasFilters || IncludeZeroQuantities || ItemsFilters != null || SellingPriceType != SellPriceType.AsRecorded
                        || IncludeItems != IncludeItems.All || SupplierFilters != null ||
                    !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1) ||
                    !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2) ||
                    !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3);
            }
        }


        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public IEnumerable<int> ItemsFilters
        {
            get { return FilterProperties.ItemsFilters; }
            set { FilterProperties.ItemsFilters = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public IEnumerable<int> SupplierFilters
        {
            get { return FilterProperties.SupplierFilters; }
            set { FilterProperties.SupplierFilters = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public bool IncludeZeroQuantities
        {
            get { return FilterProperties.IncludeZeroQuantities; }
            set { FilterProperties.IncludeZeroQuantities = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public IncludeItems IncludeItems
        {
            get { return FilterProperties.IncludeItems; }
            set { FilterProperties.IncludeItems = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public SellPriceType SellingPriceType
        {
            get { return FilterProperties.SellingPriceType; }
            set { FilterProperties.SellingPriceType = value; }
        }

        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public ItemsListSummaryFilterGroup ItemFilterGroup
        {
            get
            {
                // Built on first access around FilterProperties.ItemFilterGroup and then reused,
                // so descriptor edits made through it reach the object passed to the factory.
                return _filterGroup ?? (_filterGroup = new ItemsListSummaryFilterGroup(FilterProperties.ItemFilterGroup));
            }


        }
        #endregion
    }

    [Serializable]
    public class ItemsListSummaryFilterGroup : ReportEnityFilterGroup<RFItemsListSummaryDataModel>
    {
        /// <summary>
        /// Starts as a private RfItemFilterGroup. The one-argument constructor replaces it with the
        /// caller's group, which is then shared with the caller.
        /// </summary>
        private RfItemFilterGroup _filterProperties = new RfItemFilterGroup();

        public ItemsListSummaryFilterGroup()
        {
        }

        public ItemsListSummaryFilterGroup(RfItemFilterGroup filters)
        {
            _filterProperties = filters;
        }

        public override void Reset()
        {
            // Sets the three descriptors in the wrapped group to empty strings, which HasFilters
            // counts as unset.
            _filterProperties.CustomListDesc1 = String.Empty;
            _filterProperties.CustomListDesc2 = String.Empty;
            _filterProperties.CustomListDesc3 = String.Empty;

            this.CustomListDesc1 = string.Empty;
            this.CustomListDesc2 = string.Empty;
            this.CustomListDesc3 = string.Empty;
        }

        public override IEnumerable<RFItemsListSummaryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public string CustomListDesc1
        {
            get { return _filterProperties.CustomListDesc1; }
            set { _filterProperties.CustomListDesc1 = value; }
        }

        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public string CustomListDesc2
        {
            get { return _filterProperties.CustomListDesc2; }
            set { _filterProperties.CustomListDesc2 = value; }
        }
        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public string CustomListDesc3
        {
            get { return _filterProperties.CustomListDesc3; }
            set { _filterProperties.CustomListDesc3 = value; }
        }

        /// <summary>
        /// Kept on this group rather than in the wrapped RfItemFilterGroup. Neither Reset nor the
        /// owning HasFilters touches it.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public IEnumerable<int> ForeignCurrencyIds { get; set; }
    }

    [Serializable]
    public class ItemsListSummaryDataViewProperties : ReportDataViewProperties<RFItemsListSummaryDataModel>, ISerializable
    {
        #region Constructors

        public ItemsListSummaryDataViewProperties()
        {
        }

        public ItemsListSummaryDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            // Reads the "GroupBy" entry that GetObjectData writes. The keys must match, or
            // GetValue throws.
            GroupBy = (ItemGroupBy)oInfo.GetValue("GroupBy", typeof(ItemGroupBy));
        }

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue("GroupBy", GroupBy);
        }

        #endregion

        #region Property Changed Event

        public override void ResetFilters()
        {
            base.ResetFilters();
            // GroupBy returns to Item, the value HasFilters treats as the default.
            GroupBy = ItemGroupBy.Item;
        }

        #endregion

        #region Filtering Options

        public override bool HasFilters
        {
            get
            {
                // Any grouping other than Item counts as a filter. For example, GroupBy Location
                // makes this true until ResetFilters runs.
                return GroupBy != ItemGroupBy.Item;
            }
        }

        private ItemGroupBy _groupBy;
        public ItemGroupBy GroupBy
        {
            get { return _groupBy; }
            set
            {
                if (_groupBy == value)
                    return;
                _groupBy = value;
            }
        }

        #endregion
    }
}
