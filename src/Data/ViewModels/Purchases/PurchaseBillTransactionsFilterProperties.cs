#region Usings

// Default
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Filter state of the purchase bill transactions report. The source journal and the chosen
    /// suppliers narrow the data query itself (see PurchaseBillTransactionsDataViewModel); the
    /// chosen bills and the bill filter group of the additional filters window narrow the loaded
    /// rows.
    /// </summary>
    [Serializable]
    public class PurchaseBillTransactionsFilterProperties
        : ReportFilterProperties<RFPurchaseBillTransactionsDataModel>, IPurchaseBillTransactionsFilterProperties
    {
        #region Members

        /// <summary>
        /// Backing field for CardFilterGroup; it stays null until the getter first reads it.
        /// </summary>
        private CardSummaryCardFilterGroup _cardFilterGroup;
        private PurchaseBillTransactionsFilterGroup _billFilterGroup;

        #endregion Members

        #region Methods

        /// <summary>
        /// Source journal 3 ('All') is the default, the same entry the ribbon falls back to.
        /// </summary>
        public override void ResetFilters()
        {
            SelectedSourceJournal = 3;
            // Null lists are the unselected state, which HasFilters treats as no filter.
            SelectedBills = null;
            SelectedCards = null;
            SelectedCategory = null;
            // The getters create a group if none exists yet, so these calls never run on null and
            // leave both groups in their reset state.
            CardFilterGroup.Reset();
            BillFilterGroup.Reset();
        }

        /// <summary>
        /// ANDs one condition per set filter onto an always-true start. A null list means no
        /// restriction; a non-null empty list matches no row.
        /// </summary>
        protected override Expression<Func<RFPurchaseBillTransactionsDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFPurchaseBillTransactionsDataModel>();

            if (SelectedBills != null)
            {
                // The lambda captures this local, so the predicate keeps the list object held at
                // build time even if SelectedBills is reassigned afterwards.
                var bills = SelectedBills;
                // Each selected id is matched against the row's BusEventId.
                predicate = predicate.And(t => bills.Contains(t.BusEventId));
            }

            // The getter never returns null, so no guard is needed before reading the group's
            // filters.
            var group = BillFilterGroup;

            // A bound is applied only when both its typed text and its comparer object are
            // present; if either is missing, no condition is added.
            if (!string.IsNullOrEmpty(group.IDFromFilter) && group.IDComparerFrom != null)
            {
                var idFrom = group.IDComparerFrom;
                predicate = predicate.And(t => idFrom.CompareTo(t.PurchaseNo) >= 0);
            }

            if (!string.IsNullOrEmpty(group.IDToFilter) && group.IDComparerTo != null)
            {
                var idTo = group.IDComparerTo;
                predicate = predicate.And(t => idTo.CompareTo(t.PurchaseNo) <= 0);
            }

            // Amount bounds are inclusive: with from 100 and to 500, rows of 100 and 500 stay and
            // 99.99 drops out.
            if (group.AmountFromFilter.HasValue)
            {
                var amountFrom = group.AmountFromFilter.Value;
                predicate = predicate.And(t => t.PurchaseAmount >= amountFrom);
            }

            if (group.AmountToFilter.HasValue)
            {
                var amountTo = group.AmountToFilter.Value;
                predicate = predicate.And(t => t.PurchaseAmount <= amountTo);
            }

            // Rows whose category id is null drop out whenever a category list is set; the
            // shipping method list below follows the same rule.
            if (group.CategoryFilters != null)
            {
                var categories = group.CategoryFilters;
                predicate = predicate.And(t => t.CategoryId.HasValue && categories.Contains(t.CategoryId.Value));
            }

            if (group.ShippingMethodFilters != null)
            {
                var shippingMethods = group.ShippingMethodFilters;
                predicate = predicate.And(t => t.ShippingMethodId.HasValue && shippingMethods.Contains(t.ShippingMethodId.Value));
            }

            // Promised date bounds are inclusive and, once either is set, rows with no promised
            // date are excluded.
            if (group.PromisedDateFromFilter.HasValue)
            {
                var promisedFrom = group.PromisedDateFromFilter.Value;
                predicate = predicate.And(t => t.PromisedDate.HasValue && t.PromisedDate.Value >= promisedFrom);
            }

            if (group.PromisedDateToFilter.HasValue)
            {
                var promisedTo = group.PromisedDateToFilter.Value;
                predicate = predicate.And(t => t.PromisedDate.HasValue && t.PromisedDate.Value <= promisedTo);
            }

            // Supplier invoice numbers are compared as upper-cased text; rows without one are
            // left out whenever a bound is set.
            if (!string.IsNullOrEmpty(group.SupplierInvFromFilter))
            {
                // Both sides are upper-cased and compared with string.CompareTo, which orders
                // culture-sensitive text, not numbers: 'INV10' sorts before 'INV9', so a from
                // bound of 'INV9' leaves 'INV10' out.
                var invFrom = group.SupplierInvFromFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.SupplierInvNo) && t.SupplierInvNo.ToUpper().CompareTo(invFrom) >= 0);
            }

            if (!string.IsNullOrEmpty(group.SupplierInvToFilter))
            {
                var invTo = group.SupplierInvToFilter.ToUpper();
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.SupplierInvNo) && t.SupplierInvNo.ToUpper().CompareTo(invTo) <= 0);
            }

            if (!string.IsNullOrEmpty(group.Memo))
            {
                var memo = group.Memo;
                // The memo match is a case-insensitive substring test under the current culture:
                // 'freight' matches 'Air Freight Charge'. Rows with a null memo drop out.
                predicate = predicate.And(t => t.Memo != null && t.Memo.IndexOf(memo, StringComparison.CurrentCultureIgnoreCase) > -1);
            }

            if (group.CurrencyFilters != null)
            {
                var currencies = group.CurrencyFilters;
                // Rows are matched by Currency.Id; a row with no currency object is left out once
                // a currency list is set.
                predicate = predicate.And(t => t.Currency != null && currencies.Contains(t.Currency.Id));
            }

            return predicate;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Null means every source journal ('All').
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public int? SelectedSourceJournal { get; set; }

        /// <summary>
        /// Bill ids matched against BusEventId in BuildFilters; null applies no bill restriction.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> SelectedBills { get; set; }

        /// <summary>
        /// Any non-null value, even an empty list, makes HasFilters report a filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> SelectedCards { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> SelectedCategory { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            // Created on first read, which also covers an instance whose field is still null.
            // There is no setter, so callers change the group's contents rather than replace it.
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public PurchaseBillTransactionsFilterGroup BillFilterGroup
        {
            get { return _billFilterGroup ?? (_billFilterGroup = new PurchaseBillTransactionsFilterGroup()); }
        }

        /// <summary>
        /// True when any value differs from its reset state; source journal null and 3 both mean
        /// 'All'.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                var group = BillFilterGroup;
                // Worked case: after ResetFilters the journal is 3 and every other value is null
                // or empty, so the negated conjunction gives false. Setting only AmountToFilter to
                // 500, or the journal to 1, makes one term false and HasFilters true.
                return !((SelectedSourceJournal == null || SelectedSourceJournal == 3)
                         && SelectedBills == null
                         && SelectedCards == null
                         && SelectedCategory == null
                         && string.IsNullOrEmpty(group.IDFromFilter)
                         && string.IsNullOrEmpty(group.IDToFilter)
                         && !group.AmountFromFilter.HasValue
                         && !group.AmountToFilter.HasValue
                         && group.CategoryFilters == null
                         && group.ShippingMethodFilters == null
                         && !group.PromisedDateFromFilter.HasValue
                         && !group.PromisedDateToFilter.HasValue
                         && string.IsNullOrEmpty(group.SupplierInvFromFilter)
                         && string.IsNullOrEmpty(group.SupplierInvToFilter)
                         && string.IsNullOrEmpty(group.Memo)
                         && group.CurrencyFilters == null);
            }
        }

        #endregion Properties
    }
}
