/*
 * Builds the filtering predicate for customer sale summary reports. It starts from the base sale
 * predicate and ANDs card, currency, card custom list, identifier and sales person conditions onto
 * it with PredicateBuilder. Filter values live in two id lists and two lazily created filter
 * groups. HasFilters reports whether any of them is set, and ResetFilters clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    // ReSharper disable once InconsistentNaming
    public class CustomerSaleFilterProperties<DM> : BaseSaleFilterProperties<DM>, ICustomerSaleFilterProperties, IReportFilterProperties where DM : RFCustomerSaleSummaryDataModel
    {
        public CustomerSaleFilterProperties()
        {
            this.IsUsingOriginalCurrency = false;
        }

        /// <summary>
        /// Sets the id lists to null, which BuildFilters reads as no filter. The Reset calls go
        /// through the getters, so a group that was never created is created first.
        /// </summary>
        public override void ResetFilters()
        {
            this.CardFilters = null;
            this.CurrencyFilters = null;
            this.IsUsingOriginalCurrency = false;
            this.CardFilterGroup.Reset();
            this.SaleFilterGroup.Reset();
        }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            // Each condition below is ANDed on, so a row must satisfy every filter that is set.
            Expression<Func<DM, bool>> baseFilters = base.BuildFilters();
            // A null list adds no condition, but an empty list adds a Contains test that no row
            // can pass.
            if (this.CardFilters != null)
            {
                baseFilters = PredicateBuilder.And(baseFilters, item => this.CardFilters.Contains(item.CardId));
            }

            if (this.CurrencyFilters != null)
            {
                // Sales with no foreign currency are compared as id 0, so including 0 in
                // CurrencyFilters keeps them.
                baseFilters = PredicateBuilder.And(baseFilters, item => this.CurrencyFilters.Contains(item.ForeignCurrencyId ?? 0));
            }

            if (this.CardFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1))
                {
                    // In this check and the two after it, rows without a card fail whenever that
                    // custom list value is set.
                    baseFilters = PredicateBuilder.And(baseFilters, item => item.Card != null && item.Card.CustomListValue1 == this.CardFilterGroup.CustomListDesc1);
                }

                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2))
                {
                    baseFilters = PredicateBuilder.And(baseFilters, item => item.Card != null && item.Card.CustomListValue2 == this.CardFilterGroup.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3))
                {
                    baseFilters = PredicateBuilder.And(baseFilters, item => item.Card != null && item.Card.CustomListValue3 == this.CardFilterGroup.CustomListDesc3);
                }
            }
            // Reads the backing field rather than the getter, so nothing is added when the sale
            // group was never created.
            if (this._saleFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(this._saleFilterGroup.IdentifierFilter))
                {
                    // Each character of the filter must occur somewhere in the card identifier, in
                    // any order. For example, filter "AB" keeps identifier "B-7A" and drops
                    // "A-17".
                    baseFilters = PredicateBuilder.And(baseFilters, i => i.Card != null && !string.IsNullOrEmpty(i.Card.Identifier) && this._saleFilterGroup.IdentifierFilter.All(c => i.Card.Identifier.Contains(c)));
                }

                if (this._saleFilterGroup.SalesPersonFilters != null)
                {
                    baseFilters = PredicateBuilder.And(baseFilters, item => this._saleFilterGroup.SalesPersonFilters.Contains(item.SalePersonId));
                }
            }

            return baseFilters;
        }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public CardSummaryCardFilterGroup CardFilterGroup => this._cardFilterGroup ?? (this._cardFilterGroup = new CardSummaryCardFilterGroup());

        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public override BaseSaleFilterGroup<DM> SaleFilterGroup
        {
            get
            {
                if (this._saleFilterGroup == null)
                {
                    this._saleFilterGroup = new CustomerSaleFilterGroup<DM>();
                }
                return this._saleFilterGroup;
            }
        }

        /// <summary>
        /// True when the sale group's currency list or this class's card list holds exactly one id.
        /// For example, CardFilters {5} gives true and {5, 6} gives false.
        /// </summary>
        public bool IsSingleCurrencyOrSingleCard => (this.SaleFilterGroup.CurrencyFilters != null && this.SaleFilterGroup.CurrencyFilters.Count() == 1) || (this.CardFilters != null && this.CardFilters.Count() == 1);

        public override bool HasFilters
        {
            get
            {
                // Unlike BuildFilters, this treats empty lists as unset, and
                // IsUsingOriginalCurrency alone is enough to report filters.
                if (this.IsUsingOriginalCurrency) return true;
                if (this.CardFilters != null && this.CardFilters.Any()) return true;
                if (this.CurrencyFilters != null && this.CurrencyFilters.Any()) return true;
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1)) return true;
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2)) return true;
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3)) return true;
                return this.SaleFilterGroup.HasFilters;
            }
        }

        /// <summary>
        /// Created on first access by the CardFilterGroup getter, and _saleFilterGroup by the
        /// SaleFilterGroup getter.
        /// </summary>
        private CardSummaryCardFilterGroup _cardFilterGroup;
        private CustomerSaleFilterGroup<DM> _saleFilterGroup;
    }
}
