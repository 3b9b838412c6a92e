using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Filter properties of the sale reports picked by item: the selected items, the item custom
    /// lists and an item sale filter group, which adds salespersons to the common sale filters.
    /// </summary>
    [Serializable]
    public class ItemSaleFilterProperties<DM> : BaseSaleFilterProperties<DM>, IItemSaleFilterProperties
        where DM : RFGISSaleDataModel
    {
        private ItemFilterGroup _itemFilterGroup;
        private ItemSaleFilterGroup<DM> _saleFilterGroup;

        /// <summary>
        /// Clears the item selection and both groups in place, so groups already handed to the
        /// additional filters stay valid.
        /// </summary>
        public override void ResetFilters()
        {
            ItemFilters = null;
            ItemFilterGroup.Reset();
            base.ResetFilters();
        }

        /// <summary>
        /// ANDs the salespersons, the item selection and the item custom lists onto the sale group's conditions. A
        /// row without an item passes none of them.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var predicate = base.BuildFilters();
            if (_saleFilterGroup != null && _saleFilterGroup.SalesPersonFilters != null)
            {
                var salesPersons = _saleFilterGroup.SalesPersonFilters;
                predicate = predicate.And(t => salesPersons.Contains(t.SalePersonId));
            }

            if (ItemFilters != null)
            {
                var items = ItemFilters;
                predicate = predicate.And(t => t.Item != null && items.Contains(t.Item.Id));
            }

            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
            {
                var customList1 = ItemFilterGroup.CustomListDesc1;
                predicate = predicate.And(t => t.Item != null && t.Item.CustomList1 == customList1);
            }

            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
            {
                var customList2 = ItemFilterGroup.CustomListDesc2;
                predicate = predicate.And(t => t.Item != null && t.Item.CustomList2 == customList2);
            }

            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
            {
                var customList3 = ItemFilterGroup.CustomListDesc3;
                predicate = predicate.And(t => t.Item != null && t.Item.CustomList3 == customList3);
            }

            return predicate;
        }

        /// <summary>
        /// Null means all items.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> ItemFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public ItemFilterGroup ItemFilterGroup
        {
            get { return _itemFilterGroup ?? (_itemFilterGroup = new ItemFilterGroup()); }
        }

        /// <summary>
        /// Created on first read as an item sale group, which the additional filters cast to.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public override BaseSaleFilterGroup<DM> SaleFilterGroup
        {
            get { return _saleFilterGroup ?? (_saleFilterGroup = new ItemSaleFilterGroup<DM>()); }
        }

        /// <summary>
        /// An empty item list does not count as a filter; custom lists count only when set.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return IsUsingOriginalCurrency
                    || (ItemFilters != null && ItemFilters.Any())
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3)
                    || SaleFilterGroup.HasFilters;
            }
        }
    }
}
