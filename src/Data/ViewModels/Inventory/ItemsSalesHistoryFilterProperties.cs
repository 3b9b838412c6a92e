/*
 * Holds the items sales history report's filter state: a multi-valued list of item IDs and an
 * ItemFilterGroup created on first read. HasFilters reports whether any item ID or custom-list
 * description is set, and ResetFilters clears both. BuildFilters returns PredicateBuilder.True, a
 * predicate that admits every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Linq.Expressions;



    namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
    {
        [Serializable]
        public class ItemsSalesHistoryFilterProperties : ReportFilterProperties<RFItemsSalesHistoryDataModel>
        {
            /// <summary>
            /// The property has no setter, so once created the same group instance is kept and only
            /// reset, never replaced.
            /// </summary>
            private ItemFilterGroup _itemFilterGroup;

            /// <summary>
            /// ItemFilters becomes null rather than an empty list; HasFilters treats the two alike.
            /// </summary>
            public override void ResetFilters()
            {
                ItemFilters = null;
                this.ItemFilterGroup.Reset();
            }

            [ReportFilterProperty(ReportFilterType.MultiValue)]
            public IEnumerable<int> ItemFilters { get; set; }


            [ReportFilterProperty(ReportFilterType.SingleValue)]
            public ItemFilterGroup ItemFilterGroup
            {
                get
                {
                    if (_itemFilterGroup == null)
                    {
                        _itemFilterGroup = new ItemFilterGroup();
                    }
                    return _itemFilterGroup;
                }
            }


            /// <summary>
            /// Returns false only when there are no item IDs and all three descriptions are null or
            /// empty. For example, ItemFilters of {5} gives true, and CustomListDesc2 of "A" with
            /// no items also gives true. The index values are never considered.
            /// </summary>
            public override bool HasFilters
            {
                get
                {
                    return !((ItemFilters == null || !ItemFilters.Any())
                             && string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc1)
                             && string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc2)
                             && string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc3));
                }
            }

            protected override Expression<Func<RFItemsSalesHistoryDataModel, bool>> BuildFilters()
            {
                return PredicateBuilder.True<RFItemsSalesHistoryDataModel>();
            }
        }
    }
