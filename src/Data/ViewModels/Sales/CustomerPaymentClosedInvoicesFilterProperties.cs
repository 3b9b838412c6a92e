/*
 * Holds the filter state of the closed-invoices payment report and builds the predicate that
 * selects its rows. BuildFilters starts from always-true and ANDs clauses for each identifier
 * character, the top-level currency and card id lists, each non-empty custom-list description, and
 * the sale group's currency list. The card and sale groups are created on first read, so the
 * properties never return null. HasFilters also counts IsUsingOriginalCurrency, which adds no
 * clause here and is passed to the data models when they load.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using VALNEVIK.Huxley.Utilities.Linq;

    [Serializable]
    public class CustomerPaymentClosedInvoicesFilterProperties
        : ReportFilterProperties<RFCustomerPaymentClosedInvoicesDataModel>, ICustomerPaymentClosedInvoicesFilterProperties
    {
        private CardSummaryCardFilterGroup _cardFilterGroup;

        private CustomerPaymentClosedInvoicesFilterGroup _saleFilterGroup;

        public CustomerPaymentClosedInvoicesFilterProperties()
        {
            // False is also the value ResetFilters restores.
            this.IsUsingOriginalCurrency = false;
        }

        public override void ResetFilters()
        {
            this.Identifier = string.Empty;
            this.CardFilters = null;
            // The top-level currency list is cleared here; the sale group's list is cleared by its
            // Reset below.
            this.CurrencyFilters = null;
            this.IsUsingOriginalCurrency = false;
            this.CardFilterGroup.Reset();
            this.SaleFilterGroup.Reset();
        }

        protected override Expression<Func<RFCustomerPaymentClosedInvoicesDataModel, bool>> BuildFilters()
        {
            var filter = PredicateBuilder.True<RFCustomerPaymentClosedInvoicesDataModel>();

            if (!string.IsNullOrEmpty(this.Identifier))
            {
                string identifier = this.Identifier;
                // Same per-character matching as the ledger report. For example, "12" requires
                // both '1' and '2' somewhere in the card identifier.
                for (int i = 0; i < identifier.Length; i++)
                {
                    char myAlphabet = identifier[i];
                    string searchCharacter = myAlphabet.ToString();
                    filter = filter.And(a => (!string.IsNullOrEmpty(a.Card.Identifier) && a.Card.Identifier.Contains(searchCharacter)));
                }
            }

            if (this.CurrencyFilters != null)
            {
                // This list and the sale group's list are ANDed independently, so a row passes
                // only if its currency is in both. For example, {1,2} and {2,3} let only currency
                // 2 through.
                filter = filter.And(t => this.CurrencyFilters.Contains(t.ForeignCurrencyId));
            }

            if (this.CardFilters != null)
            {
                // A non-null empty list adds a clause that no row satisfies.
                filter = filter.And(t => this.CardFilters.Contains(t.Card.Id));
            }

            if (this.CardFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1))
                {
                    // The lambda captures this, so the group's description is read when the
                    // predicate is evaluated.
                    filter = filter.And(t => t.Card != null && t.Card.CustomList1 == this.CardFilterGroup.CustomListDesc1);
                }

                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2))
                {
                    filter = filter.And(t => t.Card != null && t.Card.CustomList2 == this.CardFilterGroup.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3))
                {
                    filter = filter.And(t => t.Card != null && t.Card.CustomList3 == this.CardFilterGroup.CustomListDesc3);
                }
            }

            // This is the list that the additional-filters window's currency selection writes to.
            if (this.SaleFilterGroup.CurrencyFilters != null)
            {
                filter = filter.And(t => this.SaleFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId));
            }

            return filter;
        }

        [ReportFilterProperty(ReportFilterType.Workplace)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Workplace)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Workplace)]
        public string Identifier { get; set; }

        /// <summary>
        /// Not used in BuildFilters; the data view model copies it onto each model in
        /// GetDataModels.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Workplace)]
        public bool IsUsingOriginalCurrency { get; set; }

        [ReportFilterProperty(ReportFilterType.NonWorkplace)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            get
            {
                if (this._cardFilterGroup == null)
                {
                    this._cardFilterGroup = new CardSummaryCardFilterGroup();
                }

                return this._cardFilterGroup;
            }
        }

        [ReportFilterProperty(ReportFilterType.NonWorkplace)]
        public CustomerPaymentClosedInvoicesFilterGroup SaleFilterGroup
        {
            get
            {
                if (this._saleFilterGroup == null)
                {
                    this._saleFilterGroup = new CustomerPaymentClosedInvoicesFilterGroup();
                }

                return this._saleFilterGroup;
            }
        }

        /// <summary>
        /// An empty CardFilters or CurrencyFilters list does not count here, while a non-null
        /// sale-group currency list counts even when empty.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return IsUsingOriginalCurrency
                    || (this.CardFilters != null && CardFilters.Any())
                    || (CurrencyFilters != null && CurrencyFilters.Any())
                    || !string.IsNullOrEmpty(this.Identifier)
                    || this.SaleFilterGroup.CurrencyFilters != null
                    || !string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3);
            }
        }
    }
}
