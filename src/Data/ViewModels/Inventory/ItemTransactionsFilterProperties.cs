/*
 * Holds the item transactions report's filter selections and turns them into one LINQ predicate
 * over RFItemTransactionsDataModel. Source journal, items and the period-13 option sit on this
 * class, while the other values live in a lazily created ItemTransactionsFilterGroup. HasFilters
 * reports whether anything is set and ResetFilters clears both layers. BuildFilters starts from an
 * always-true predicate and ANDs in a condition for the item selection and for each set group
 * value, so with nothing set every row passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class ItemTransactionsFilterProperties : ReportFilterProperties<RFItemTransactionsDataModel>, IItemTransactionsFilterProperties
    {
        public ItemTransactionsFilterProperties()
        {
        }

        /// <summary>
        /// Created on the first read of ItemFilterGroup and reused afterwards, so resets and filter
        /// building work on the same instance.
        /// </summary>
        private ItemTransactionsFilterGroup _itemFilterGroup;

        /// <summary>
        /// Reading ItemFilterGroup here creates the group if it does not exist yet, so a reset
        /// never meets a null group.
        /// </summary>
        public override void ResetFilters()
        {
            this.SelectedSourceJournal = null;
            this.SelectedItems = null;
            this.SelectedP13Option = Period13Options.SelectedPeriodOnly;
            this.ItemFilterGroup.Reset();
        }

        [ReportFilterProperty(ReportFilterType.Control)]
        public Int32? SelectedSourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Control)]
        public IEnumerable<Int32> SelectedItems { get; set; }

        [ReportFilterProperty(ReportFilterType.Control)]
        public Period13Options SelectedP13Option { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public ItemTransactionsFilterGroup ItemFilterGroup
        {
            get { return _itemFilterGroup ?? (_itemFilterGroup = new ItemTransactionsFilterGroup()); }
        }

        /// <summary>
        /// True as soon as any single value is set; a source journal of 6 counts as no selection.
        /// Custom-list descriptions count only when non-empty, but every other value counts once it
        /// is non-null, so an empty item or ID list still makes this true.
        /// </summary>
        public override Boolean HasFilters
        {
            get
            {
                return (SelectedSourceJournal != null && SelectedSourceJournal != 6)
                       || SelectedItems != null
                       || ItemFilterGroup.IDFromFilter != null
                       || ItemFilterGroup.IDToFilter != null
                       || ItemFilterGroup.AmountFromFilter != null
                       || ItemFilterGroup.AmountToFilter != null
                       || ItemFilterGroup.SessionDateFromFilter != null
                       || ItemFilterGroup.SessionDateToFilter != null
                       || ItemFilterGroup.Memo != null
                       || ItemFilterGroup.CardFilters != null
                       || ItemFilterGroup.CategoryFilters != null
                       || ItemFilterGroup.UserFilters != null
                       || ItemFilterGroup.CurrencyFilters != null
                       || !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
                       || !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
                       || !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3);

            }
        }

        protected override System.Linq.Expressions.Expression<Func<RFItemTransactionsDataModel, Boolean>> BuildFilters()
        {
            // Each And below narrows this predicate, so all conditions must hold. The lambdas
            // reach the values through this instead of copying them, so changing the group after
            // this returns can change what the predicate selects.
            var result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.True<RFItemTransactionsDataModel>();

            if (SelectedItems != null)
            {
                result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => SelectedItems.Contains(t.ItemId));
            }

            if (ItemFilterGroup != null)
            {
                // An ID bound applies only when both the string and its comparer are set. Both
                // bounds include an EventId for which the comparer returns zero.
                if (ItemFilterGroup.IDFromFilter != null && ItemFilterGroup.IDComparerFrom != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => ItemFilterGroup.IDComparerFrom.CompareTo(t.EventId) >= 0);
                }
                if (ItemFilterGroup.IDToFilter != null && ItemFilterGroup.IDComparerTo != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => ItemFilterGroup.IDComparerTo.CompareTo(t.EventId) <= 0);
                }

                // Amounts compare ValueInLocalCurrency, and both ends are inclusive: with
                // AmountFromFilter 10 and AmountToFilter 50, a row of 50 passes, while rows of
                // 9.99 and 50.01 fail.
                if (ItemFilterGroup.AmountFromFilter != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.AmountValue.ValueInLocalCurrency >= ItemFilterGroup.AmountFromFilter);
                }
                if (ItemFilterGroup.AmountToFilter != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.AmountValue.ValueInLocalCurrency <= ItemFilterGroup.AmountToFilter);
                }
                // Session dates compare the full DateTime, time of day included, and both ends are
                // inclusive.
                if (ItemFilterGroup.SessionDateFromFilter != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.SessionDate >= ItemFilterGroup.SessionDateFromFilter);
                }
                if (ItemFilterGroup.SessionDateToFilter != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.SessionDate <= ItemFilterGroup.SessionDateToFilter);
                }
                if (!String.IsNullOrEmpty(ItemFilterGroup.Memo))
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.Memo.IndexOf(ItemFilterGroup.Memo) > -1);
                }
                // A non-null but empty card, category or user list still adds its condition and so
                // matches no rows; only the currency list below is skipped when empty.
                if (ItemFilterGroup.CardFilters != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => ItemFilterGroup.CardFilters.Contains(t.CardId.Value));
                }
                if (ItemFilterGroup.CategoryFilters != null)
                {
                    // A row with no category is treated as category 0, so it passes only when 0 is
                    // among the selected IDs.
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => ItemFilterGroup.CategoryFilters.Contains(t.CategoryId.HasValue ? t.CategoryId.Value : 0));
                }
                // Each description must equal the row's matching CustomList value exactly.
                if (!String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.CustomList1 == ItemFilterGroup.CustomListDesc1);
                }
                if (!String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.CustomList2 == ItemFilterGroup.CustomListDesc2);
                }
                if (!String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.CustomList3 == ItemFilterGroup.CustomListDesc3);
                }
                if (ItemFilterGroup.UserFilters != null)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => ItemFilterGroup.UserFilters.Contains(t.UserId.Value));
                }
                // When applied, this keeps only rows whose ForeignCurrencyId is in the list, so
                // rows with no foreign currency are dropped.
                if (ItemFilterGroup.CurrencyFilters != null &&
                    ItemFilterGroup.CurrencyFilters.Count() > 0)
                {
                    result = VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.And(result, t => t.ForeignCurrencyId.HasValue && ItemFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId.Value));
                }
            }

            return result;
        }
    }
}
