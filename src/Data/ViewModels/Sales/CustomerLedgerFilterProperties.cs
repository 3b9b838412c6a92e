/*
 * Holds the filter state of the customer ledger report and turns it into a predicate over
 * RFCustomerLedgerDataModel rows. BuildFilters starts from an always-true predicate. It then ANDs
 * one clause for each filter that is set: each character of Identifier, the card id list, and each
 * non-empty custom-list description of the lazily created card filter group. ResetFilters clears
 * all of these, and HasFilters reports whether any of them would add a clause.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using VALNEVIK.Huxley.RF.API.Reports.DataModels.Sales;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using VALNEVIK.Huxley.Utilities.Linq;

    [Serializable]
    public class CustomerLedgerFilterProperties
        : ReportFilterProperties<RFCustomerLedgerDataModel>, ICustomerLedgerFilterProperties
    {
        /// <summary>
        /// Created on first read of CardFilterGroup, so code going through the property never sees
        /// null.
        /// </summary>
        private CardSummaryCardFilterGroup _cardFilterGroup;

        public CustomerLedgerFilterProperties()
        {
        }

        public override void ResetFilters()
        {
            this.Identifier = string.Empty;
            this.CardFilters = null;
            // The getter creates the group if needed, so this call never dereferences null.
            this.CardFilterGroup.Reset();
        }


        protected override Expression<Func<RFCustomerLedgerDataModel, bool>> BuildFilters()
        {
            // Each set filter is ANDed onto this seed, so with nothing set every row passes.
            var filter = PredicateBuilder.True<RFCustomerLedgerDataModel>();

            if (!string.IsNullOrEmpty(this.Identifier))
            {
                // Each character becomes its own Contains clause, so a row matches when its card
                // identifier holds every character in any order or position. For example, "AB"
                // matches "BXA". A repeated character such as "AA" adds the same clause twice, so
                // a single 'A' is enough.
                foreach (var myAlphabet in this.Identifier.ToCharArray())
                {
                    // The string is held in a local declared inside the loop, so each lambda
                    // captures its own character.
                    string searchCharacter = myAlphabet.ToString();
                    filter = filter.And(a => (!string.IsNullOrEmpty(a.Card.Identifier) && a.Card.Identifier.Contains(searchCharacter)));
                }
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
                    // The lambda captures this, so it reads CardFilterGroup.CustomListDesc1 when
                    // the predicate is evaluated, not when it is built.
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

            return filter;
        }

        [ReportFilterProperty(ReportFilterType.Workplace)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Workplace)]
        public string Identifier { get; set; }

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

        /// <summary>
        /// True exactly when BuildFilters would add at least one clause; a non-null CardFilters
        /// list counts even when empty.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return this.CardFilters != null
                    || !string.IsNullOrEmpty(this.Identifier)
                    || !string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3);
            }
        }
    }
}
