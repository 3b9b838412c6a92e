/*
 * Holds the filter and view settings for the inventory count sheet report.
 * InventoryCountSheetFilterProperties exposes each option as a property that reads and writes the
 * FilterProperties object held by its base class. Its InventoryCountSheetFilterGroup wraps that
 * object's ItemFilterGroup, so the three custom list descriptors edited through the group are
 * stored in the same filter state. HasFilters compares every option with the defaults set in the
 * constructor and in ResetFilters, and the three must stay in step.
 * InventoryCountSheetDataViewProperties carries the grouping choice and writes only that value
 * when serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class InventoryCountSheetFilterProperties : ReportFilterProperties<RFInventoryCountSheetDataModel, RfInventoryCountSheetFilterProperties>, IInventoryCountSheetFilterProperties
    {

        /// <summary>
        /// Created once in the constructor around FilterProperties.ItemFilterGroup and never
        /// replaced, so ItemFilterGroup always returns this same wrapper.
        /// </summary>
        readonly InventoryCountSheetFilterGroup _inventoryCountSheetFilterGroup;

        #region Constructor

        public InventoryCountSheetFilterProperties()
        {
            // These defaults are the unfiltered state that HasFilters tests against: both include
            // flags true and no item list. A change here needs the same change in ResetFilters and
            // HasFilters.
            IncludeInactiveItems = true;
            ItemsFilters = null;
            IncludeZeroQuantities = true;

            // Location options are set only when several locations exist. With one location they
            // keep whatever value FilterProperties starts with, and HasFilters ignores them.
            if (RFDataViewModelFactory.IsMultipleLocations)
            {
                LocationsFilters = null;
                IncludeInactiveLocations = true;
            }

            // The group is given the ItemFilterGroup of FilterProperties rather than a new one, so
            // descriptor edits are stored in the object the report's filter state carries.
            _inventoryCountSheetFilterGroup = new InventoryCountSheetFilterGroup(FilterProperties.ItemFilterGroup);
        }

        #endregion

        public override void ResetFilters()
        {
            // Clears the three custom list descriptors to empty strings, which turns their
            // HasFilters checks false.
            ItemFilterGroup.Reset();
            IncludeInactiveItems = true;
            ItemsFilters = null;
            IncludeZeroQuantities = true;

            if (RFDataViewModelFactory.IsMultipleLocations)
            {
                LocationsFilters = null;
                IncludeInactiveLocations = true;
            }
        }

        #region Filter Properties

        /// <summary>
        /// Filtering
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<RFInventoryCountSheetDataModel, bool>> BuildFilters()
        {
            // The predicate starts from PredicateBuilder.True and no clauses are added; the
            // options below act only through FilterProperties.
            return PredicateBuilder.True<RFInventoryCountSheetDataModel>();
        }

        /// <summary>
        /// Get Has Filtering
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // Each test checks one option against its default: a false include flag or a
                // non-null id list counts as a filter. The location tests also need several
                // locations. For example, with one location, IncludeInactiveLocations false plus a
                // location list still returns false when nothing else is set.
                if (base.HasFilters
                    || !IncludeZeroQuantities
                    || (!IncludeInactiveLocations && RFDataViewModelFactory.IsMultipleLocations)
                    || !IncludeInactiveItems
                    || ItemsFilters != null
                    || (LocationsFilters != null && RFDataViewModelFactory.IsMultipleLocations)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
                {
                    return true;
                }

                return false;
            }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public IEnumerable<int> ItemsFilters
        {
            // Null is the default. HasFilters treats any non-null list, even an empty one, as an
            // active filter.
            get { return FilterProperties.ItemIds; }
            set { FilterProperties.ItemIds = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public IEnumerable<int> LocationsFilters
        {
            get { return FilterProperties.LocationIds; }
            set { FilterProperties.LocationIds = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public bool IncludeZeroQuantities
        {
            get { return FilterProperties.IncludeZeroQuantities; }
            set { FilterProperties.IncludeZeroQuantities = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public bool IncludeInactiveItems
        {
            get { return FilterProperties.IncludeInactiveItems; }
            set { FilterProperties.IncludeInactiveItems = value; }
        }

        [ReportFilterProperty(ReportFilterType.PrimaryItem)]
        public bool IncludeInactiveLocations
        {
            get { return FilterProperties.IncludeInactiveLocations; }
            set { FilterProperties.IncludeInactiveLocations = value; }
        }

        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public InventoryCountSheetFilterGroup ItemFilterGroup
        {
            get { return _inventoryCountSheetFilterGroup; }
        }

        #endregion
    }

    [Serializable]
    public class InventoryCountSheetFilterGroup : ReportEnityFilterGroup<RFInventoryCountSheetDataModel>
    {
        /// <summary>
        /// The wrapped RfItemFilterGroup. The three CustomListDesc properties read and write it
        /// directly and hold no state of their own.
        /// </summary>
        readonly RfItemFilterGroup _itemFilterGroup;

        /// <summary>
        /// Without an argument the group gets a fresh RfItemFilterGroup of its own, not connected
        /// to any report's FilterProperties.
        /// </summary>
        public InventoryCountSheetFilterGroup() : this(new RfItemFilterGroup()) { }

        public InventoryCountSheetFilterGroup(RfItemFilterGroup itemFilterGroup)
        {
            _itemFilterGroup = itemFilterGroup;
        }

        public override void Reset()
        {
            // Empty strings are written rather than null. The owning HasFilters uses
            // string.IsNullOrEmpty, so both count as unset.
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        public override IEnumerable<RFInventoryCountSheetDataModel> SearchEntities()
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
            get { return _itemFilterGroup.CustomListDesc1; }
            set { _itemFilterGroup.CustomListDesc1 = value; }
        }

        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public string CustomListDesc2
        {
            get { return _itemFilterGroup.CustomListDesc2; }
            set { _itemFilterGroup.CustomListDesc2 = value; }
        }

        [ReportFilterProperty(ReportFilterType.SecondaryItem)]
        public string CustomListDesc3
        {
            get { return _itemFilterGroup.CustomListDesc3; }
            set { _itemFilterGroup.CustomListDesc3 = value; }
        }
    }

    [Serializable]
    public class InventoryCountSheetDataViewProperties : ReportDataViewProperties<RFInventoryCountSheetDataModel>, ISerializable
    {
        ItemGroupBy _groupBy;

        #region Constructors

        public InventoryCountSheetDataViewProperties()
        {
        }

        /// <summary>
        /// Serialization constructor that reads the value GetObjectData stored under the "GroupBy"
        /// key. The key must match in both places, or GetValue throws.
        /// </summary>
        public InventoryCountSheetDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            GroupBy = (ItemGroupBy)oInfo.GetValue("GroupBy", typeof(ItemGroupBy));
        }

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            // Only GroupBy is written, so it is the only value the serialization constructor
            // restores.
            oInfo.AddValue("GroupBy", GroupBy);
        }

        #endregion

        #region Property Changed Event

        public override void ResetFilters()
        {
            // The base reset runs first, then GroupBy goes back to Item, the value HasFilters
            // treats as the default.
            base.ResetFilters();
            GroupBy = ItemGroupBy.Item;
        }

        #endregion

        #region Filtering Options

        public override bool HasFilters
        {
            get
            {
                // Grouping by anything other than Item counts as a filter. For example, after
                // GroupBy = Location this returns true until ResetFilters runs.
                return GroupBy != ItemGroupBy.Item;
            }
        }

        public ItemGroupBy GroupBy
        {
            get { return _groupBy; }
            set
            {
                if (_groupBy != value)
                {
                    _groupBy = value;
                }
            }
        }

        #endregion
    }
}
