/*
 * Holds the items register summary filter state inside a FilterProperties object, which the data
 * view model passes to the factory. The same state also builds a LINQ predicate over summary rows.
 * The item ids, the as-of date and the custom-list descriptions all read and write that object
 * directly. Each active filter adds one AND clause to an always-true start. An item-id list counts
 * as active when it is not null, and a description counts only when it is not null or empty.
 */
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class ItemsRegisterSummaryFilterProperties : ReportFilterProperties<RFItemsRegisterSummaryDataModel, RfItemRegisterSummaryFilterProperties>, IItemsRegisterSummaryFilterProperties
    {
        private ItemsRegisterSummaryFilterGroup _itemHistoryFilterGroup;

        public override void ResetFilters()
        {
            // Setting ItemsFilters to null removes the id clause; Reset then empties the three
            // descriptions in FilterProperties.ItemFilterGroup.
            ItemsFilters = null;
            ItemFilterGroup.Reset();
        }

        protected override Expression<Func<RFItemsRegisterSummaryDataModel, bool>> BuildFilters()
        {
            // Starting from true means that with no active filters every row passes, and each
            // clause below can only narrow the result.
            Expression<Func<RFItemsRegisterSummaryDataModel, bool>> predicate = PredicateBuilder.True<RFItemsRegisterSummaryDataModel>();

            // Null means no restriction; an empty non-null list matches no row at all.
            if (ItemsFilters != null)
            {
                predicate = predicate.And(t => ItemsFilters.Contains(t.ItemId));
            }

            if (ItemFilterGroup != null)
            {
                // An empty or null description adds no clause, so clearing a field in the window
                // removes its condition.
                if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
                {
                    // The lambda reads ItemFilterGroup.CustomListDesc1 when the predicate is
                    // evaluated, not when it is built.
                    predicate = predicate.And(t => t.CustomList1 == ItemFilterGroup.CustomListDesc1);
                }

                if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(t => t.CustomList2 == ItemFilterGroup.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(t => t.CustomList3 == ItemFilterGroup.CustomListDesc3);
                }
            }

            return predicate;
        }

        public override bool HasFilters
        {
            get
            {
                // Only the three descriptions are checked here, alongside whatever the base
                // reports.
                return base.HasFilters ||
                    !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1) ||
                    !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2) ||
                    !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3);    
            }
        }

        public DateTime AsAt
        {
            // Set by the data view model from the "ASOFDATE" parameter just before the factory
            // query.
            get { return FilterProperties.AsOfDate; }
            set { FilterProperties.AsOfDate = value; }
        }
        [ReportFilterProperty(ReportFilterType.ItemsFilter)]
        public IEnumerable<int> ItemsFilters
        {
            get { return FilterProperties.ItemsFilters; }
            set
            {
                FilterProperties.ItemsFilters = value;
            }
        }

        [ReportFilterProperty(ReportFilterType.GenericFilter)]
        public ItemsRegisterSummaryFilterGroup ItemFilterGroup
        {
            get
            {
                // Wraps FilterProperties.ItemFilterGroup once, so edits made through this group
                // reach the object passed to the factory.
                return _itemHistoryFilterGroup ?? (_itemHistoryFilterGroup = new ItemsRegisterSummaryFilterGroup(FilterProperties.ItemFilterGroup));
            }
        }
    }
}
