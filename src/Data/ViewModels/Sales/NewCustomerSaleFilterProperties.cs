/*
 * Builds a LINQ predicate over customer sale summary rows from report filter settings: selected
 * card and currency ids, three custom-list card values, card identifier characters and salesperson
 * ids. BuildFilters starts from the base predicate and ANDs one clause for each filter that is
 * set. ResetFilters clears that same state. Both filter groups are created lazily on first read,
 * so the CardFilterGroup and SaleFilterGroup properties never return null. HasFilters reports
 * whether any of these settings is active.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class NewCustomerSaleFilterProperties<DM> : BaseSaleFilterProperties<DM>, ICustomerSaleFilterProperties where DM : NewRFCustomerSaleSummaryDataModel
    {
        private CardSummaryCardFilterGroup _cardFilterGroup;
        private CustomerSaleFilterGroup<DM> _saleFilterGroup;

        public NewCustomerSaleFilterProperties()
        {
            // ResetFilters sets the same value, so a reset object matches a newly built one here.
            IsUsingOriginalCurrency = false;
        }

        public override void ResetFilters()
        {
            CardFilters = null;
            CurrencyFilters = null;
            IsUsingOriginalCurrency = false;
            // Reaching the groups through their properties creates them if needed, so Reset is
            // never called on null.
            CardFilterGroup.Reset();

            SaleFilterGroup.Reset();
        }

        protected override System.Linq.Expressions.Expression<Func<DM, bool>> BuildFilters()
        {
            // Each clause below is ANDed onto the base predicate, so every filter that is set
            // narrows the rows further.
            var result = base.BuildFilters();

            if (CurrencyFilters != null)
            {
                // Rows without a foreign currency are matched as id 0, so a selection containing 0
                // includes them.
                result = result.And(t => CurrencyFilters.Contains(t.ForeignCurrencyId ?? 0));
            }

            if (CardFilters != null)
            {
                result = result.And(t => CardFilters.Contains(t.CardId));
            }

            // The getter always returns an instance, so this check passes and only the
            // empty-string tests decide which clauses are added.
            if (CardFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    // Each custom-list clause requires a Card, so rows without a card drop out
                    // once any custom-list value is set.
                    result = result.And(t => t.Card != null && t.Card.CustomListValue1 == CardFilterGroup.CustomListDesc1);
                }

                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    result = result.And(t => t.Card != null && t.Card.CustomListValue2 == CardFilterGroup.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    result = result.And(t => t.Card != null && t.Card.CustomListValue3 == CardFilterGroup.CustomListDesc3);
                }
            }

            // The backing field is null until SaleFilterGroup is first read, and then the
            // identifier and salesperson clauses are skipped.
            if (_saleFilterGroup != null)
            {
                if (!String.IsNullOrEmpty(_saleFilterGroup.IdentifierFilter))
                {
                    // Matches characters, not a substring: each character of the filter must occur
                    // somewhere in the identifier, in any order, so "AB" matches "BXA".
                    result = result.And(t => t.Card != null && !string.IsNullOrEmpty(t.Card.Identifier) && _saleFilterGroup.IdentifierFilter.All(c => t.Card.Identifier.Contains(c)));
                }

                if (_saleFilterGroup.SalesPersonFilters != null)
                {
                    result = result.And(t => _saleFilterGroup.SalesPersonFilters.Contains(t.SalePersonId));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets or sets the Customer Card Filters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Select)]
        public IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// Gets the card summary filter group.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Drilldown)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            get
            {
                if (_cardFilterGroup == null)
                {
                    _cardFilterGroup = new CardSummaryCardFilterGroup();
                }

                return _cardFilterGroup;
            }
        }

        /// <summary>
        /// Gets the filter group.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Drilldown)]
        public override BaseSaleFilterGroup<DM> SaleFilterGroup
        {
            get
            {
                if (_saleFilterGroup == null)
                {
                    _saleFilterGroup = new CustomerSaleFilterGroup<DM>();
                }

                return _saleFilterGroup;
            }
        } 

        /// <summary>
        /// Gets or sets the currency filters.
        /// </summary>
        /// <value>The currency filters.</value>
        [ReportFilterProperty(ReportFilterType.Select)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        public bool IsSingleCurrencyOrSingleCard
        {
            get
            {
                // Reads the currency selection held by the sale filter group, not CurrencyFilters
                // on this class. Count() enumerates the whole sequence.
                if (SaleFilterGroup.CurrencyFilters != null && SaleFilterGroup.CurrencyFilters.Count() == 1)
                {
                    return true;
                }
                if (CardFilters != null && CardFilters.Count() == 1)
                {
                    return true;
                }
                return false;
            }
        }

        public override bool HasFilters
        {
            get
            {
                // Empty card or currency lists do not count here. Reading CardFilterGroup creates
                // the group if needed.
                return IsUsingOriginalCurrency
                    || (CardFilters != null && CardFilters.Any()
                    || (CurrencyFilters != null && CurrencyFilters.Any()
                    || (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)
                    || SaleFilterGroup.HasFilters)));
            }
        }
    }

    [Serializable]
    public class CustomerSaleFilterGroup<DM> : BaseSaleFilterGroup<DM> where DM : class, IRFSalesBaseDataModel
    {
        public CustomerSaleFilterGroup()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets the Sales Person Filters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Drilldown)]
        public IEnumerable<int> SalesPersonFilters { get; set; }

        /// <summary>
        /// Clears the base group's filters first, then the salesperson selection.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            SalesPersonFilters = null;
        }

        public override bool HasFilters
        {
            get
            {
                // A non-null salesperson list counts as a filter even when it is empty.
                return base.HasFilters || SalesPersonFilters != null;
            }
        }
    }
}
