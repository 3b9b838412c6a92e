/*
 * Holds the filters of the Analyse Inventory Detail report and turns them into one row predicate.
 * The filters are an optional list of item ids plus up to three custom-list descriptions kept in a
 * lazily created filter group. The additional filters window writes the descriptions into that
 * group, and HasFilters reports whether any of them is set. BuildFilters starts from an
 * always-true predicate and ANDs on one condition per set filter. Resetting clears the group's
 * descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Objects;
using VALNEVIK.Huxley.RF.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Xml.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Analyse Inventory Detail Filter Properties, this class is mainly use to provide an
    /// encapsulate system to handle all the filters applied in the Analyse Inventory Detail Report
    /// </summary>
    [Serializable]
    public class AnalyseInventoryDetailFilterProperties :
        ReportFilterProperties<RFAnalyseInventoryDetailDataModel>, IAnalyseInventoryDetailFilterProperties
    {
        #region Properties

        #region Fields
        /// <summary>
        /// Backing field for ItemFilterGroup, created on first read.
        /// </summary>
        private AnalyseInventoryDetailFilterGroup _itemHistoryFilterGroup;
        #endregion

        #region IAnalyseInventoryDetailFilterProperties properties
        #region Filter Properties

        // Item filter properties
        [ReportFilterProperty(ReportFilterType.Collection)]
        public IEnumerable<int> ItemsFilters { get; set; }

        #endregion

        #region Filter Groups (Filter group related properties)

        [ReportFilterProperty(ReportFilterType.Entity)]
        public AnalyseInventoryDetailFilterGroup ItemFilterGroup
        {
            get
            {
                if (_itemHistoryFilterGroup == null)
                    _itemHistoryFilterGroup = new AnalyseInventoryDetailFilterGroup();

                return _itemHistoryFilterGroup;
            }
        }
        #endregion

        #endregion

        public override bool HasFilters
        {
            get 
            { 
                // An empty description and a null one both count as unset, the same test
                // BuildFilters uses.
                return  base.HasFilters || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
                        || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
                        || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3);
               
            }
        }

        #endregion
        #region Methods

        #region Resetting Filters
        public override void ResetFilters()
        {
            // Only the group's custom-list descriptions are cleared; ItemsFilters keeps its value.
            this.ItemFilterGroup.Reset();
        }
        #endregion

        #region Building Filters
        /// <summary>
        /// Starts from an always-true predicate, so with no item list or custom list every row passes.
        /// </summary>
        protected override Expression<Func<RFAnalyseInventoryDetailDataModel, bool>> BuildFilters()
        {

            var filter = PredicateBuilder.True<RFAnalyseInventoryDetailDataModel>();

            // A null list means no item restriction, but a non-null empty list matches no row,
            // because Contains is false for every ItemId. Example: ItemsFilters {4, 9} with
            // CustomListDesc2 set keeps a row only if its ItemId is 4 or 9 and its CustomList2
            // equals that description.
            if (ItemsFilters != null)
                filter = filter.And(t => ItemsFilters.Contains(t.ItemId));

            // Each non-empty custom-list description must match the row's list exactly.
            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
                filter = filter.And(t => t.CustomList1 == ItemFilterGroup.CustomListDesc1);
            // Whether a condition is added is decided now, but the description it compares against
            // is read through ItemFilterGroup when the predicate runs.
            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
                filter = filter.And(t => t.CustomList2 == ItemFilterGroup.CustomListDesc2);
            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
                filter = filter.And(t => t.CustomList3 == ItemFilterGroup.CustomListDesc3);

            return filter;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Holds the three custom-list descriptions edited in the additional filters window; it has no
    /// entity search of its own.
    /// </summary>
    [Serializable]
    public class AnalyseInventoryDetailFilterGroup : ReportEnityFilterGroup<RFAnalyseInventoryDetailDataModel>
    {
        #region Properties
        [ReportFilterProperty(ReportFilterType.Entity)]
        public string CustomListDesc1
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.Entity)]
        public string CustomListDesc2
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.Entity)]
        public string CustomListDesc3
        {
            get;
            set;
        }

        #endregion

        public override void Reset()
        {
            // Sets empty strings rather than null, which HasFilters and BuildFilters treat as
            // unset all the same.
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        public override IEnumerable<RFAnalyseInventoryDetailDataModel> SearchEntities()
        {
            // Both searches return null; the group carries only description values.
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }
    }
}
