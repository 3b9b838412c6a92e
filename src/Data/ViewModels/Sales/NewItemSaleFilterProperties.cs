using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Filter properties of the item sale detail and summary reports. The item selection and the
    /// item custom lists are kept in the report API filter-properties object, which the data
    /// factory reads; the sale filter group adds salespersons to the common sale filters.
    /// </summary>
    [Serializable]
    public class NewItemSaleFilterProperties<DM, TFilterProperties> : BaseSaleFilterProperties<DM, TFilterProperties>, IItemSaleFilterProperties
        where DM : class, IRFSalesBaseDataModel
        where TFilterProperties : RfItemSaleSummaryFilterProperties, new()
    {
        private ItemFilterGroup _itemFilterGroup;
        private ItemSaleFilterGroup<DM> _saleFilterGroup;

        /// <summary>
        /// Clears the item selection and both groups in place, so groups already handed to the
        /// additional filters keep writing into the same objects.
        /// </summary>
        public override void ResetFilters()
        {
            ItemFilters = null;
            ItemFilterGroup.Reset();
            base.ResetFilters();
        }

        /// <summary>
        /// ANDs the salespersons, the customer identifier, the item selection and the item custom
        /// lists onto the sale group's conditions, as ItemSaleFilterProperties and
        /// CustomerSaleFilterProperties do, since the rows are loaded by date and status only. A row
        /// without the salesperson, customer or item a condition reads passes none of them.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var predicate = base.BuildFilters();
            if (_saleFilterGroup != null && _saleFilterGroup.SalesPersonFilters != null)
            {
                var salesPersons = _saleFilterGroup.SalesPersonFilters;
                predicate = predicate.And(CardCondition("SalePerson", salesPerson => salesPersons.Contains(salesPerson.Id)));
            }

            if (_saleFilterGroup != null && !string.IsNullOrEmpty(_saleFilterGroup.IdentifierFilter))
            {
                // Every character of the filter must appear in the customer's identifier, in any order.
                var identifiers = _saleFilterGroup.IdentifierFilter;
                predicate = predicate.And(CardCondition("Customer", customer => !string.IsNullOrEmpty(customer.Identifier) && identifiers.All(c => customer.Identifier.Contains(c))));
            }

            if (ItemFilters != null)
            {
                var items = ItemFilters;
                predicate = predicate.And(ItemCondition(item => items.Contains(item.Id)));
            }

            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
            {
                var customList1 = ItemFilterGroup.CustomListDesc1;
                predicate = predicate.And(ItemCondition(item => item.CustomList1 == customList1));
            }

            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
            {
                var customList2 = ItemFilterGroup.CustomListDesc2;
                predicate = predicate.And(ItemCondition(item => item.CustomList2 == customList2));
            }

            if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
            {
                var customList3 = ItemFilterGroup.CustomListDesc3;
                predicate = predicate.And(ItemCondition(item => item.CustomList3 == customList3));
            }

            return predicate;
        }

        /// <summary>
        /// The condition on the row's Item, which both row types of these reports carry.
        /// </summary>
        private static Expression<Func<DM, bool>> ItemCondition(Expression<Func<RFItemSummaryDataModel, bool>> condition)
        {
            var row = Expression.Parameter(typeof(DM), "t");
            var item = Expression.Property(row, "Item");
            return Expression.Lambda<Func<DM, bool>>(
                Expression.AndAlso(Expression.NotEqual(item, Expression.Constant(null, item.Type)), Expression.Invoke(condition, item)), row);
        }

        /// <summary>
        /// The condition on a card of the row (SalePerson or Customer), which both row types carry.
        /// </summary>
        private static Expression<Func<DM, bool>> CardCondition(string cardProperty, Expression<Func<RFCardDataModel, bool>> condition)
        {
            var row = Expression.Parameter(typeof(DM), "t");
            var card = Expression.Property(row, cardProperty);
            return Expression.Lambda<Func<DM, bool>>(
                Expression.AndAlso(Expression.NotEqual(card, Expression.Constant(null, card.Type)), Expression.Invoke(condition, card)), row);
        }

        /// <summary>
        /// Reads and writes straight through to FilterProperties.ItemFilters. Null means all items.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> ItemFilters
        {
            get { return FilterProperties.ItemFilters; }
            set { FilterProperties.ItemFilters = value; }
        }

        /// <summary>
        /// Wraps FilterProperties.ItemFilterGroup once and keeps the wrapper.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public ItemFilterGroup ItemFilterGroup
        {
            get { return _itemFilterGroup ?? (_itemFilterGroup = new ItemFilterGroup(FilterProperties.ItemFilterGroup)); }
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
