/*
 * Holds the card transactions report's filter settings and compiles them into a single LINQ
 * predicate over RFCardTransactionsDataModel rows. Cards, category, source journal and the period
 * 13 option sit on this class, while range, memo, identifier and currency values live in a
 * CardFilterGroup created on first access. BuildFilters ANDs one clause onto an always-true start
 * for each value that is set, HasFilters reports whether a subset of the settings differs from its
 * neutral value, and ResetFilters returns them to neutral.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    [Serializable]
    public class CardTransactionsFilterProperties : ReportFilterProperties<RFCardTransactionsDataModel>
    {
        private CardTransactionsFilterGroup _cardFilterGroup;

        public CardTransactionsFilterProperties(CardTransactionsDataViewModel dataViewModel)
        {
        }

        /// <summary>
        /// Clears the top-level selections and delegates clearing of the range, memo and other
        /// group values to CardFilterGroup.Reset.
        /// </summary>
        public override void ResetFilters()
        {
            SelectedCards = null;
            SelectedPeriod13Option = Period13Options.None;
            SourceJournal = null;
            SelectedCategory = null;
            CardFilterGroup.Reset();
        }

        protected override Expression<Func<RFCardTransactionsDataModel, bool>> BuildFilters()
        {
            // Starting from an always-true predicate means that with nothing set every row passes,
            // and each clause below only narrows the result.
            Expression<Func<RFCardTransactionsDataModel, bool>> filter = PredicateBuilder.True<RFCardTransactionsDataModel>();
            if (SelectedCards != null)
            {
                // The lambdas read these properties when the predicate runs, not when it is built,
                // so later changes to the selections affect an already built predicate.
                filter = filter.And(C => SelectedCards.Contains(C.CardRecId));
            }
            if (SelectedCategory != null)
            {
                filter = filter.And(C => SelectedCategory.Contains(C.CategoryId));
            }

            if (CardFilterGroup != null)
            {
                if (!String.IsNullOrEmpty(CardFilterGroup.Memo_PayeeFilter))
                {
                    // Case-insensitive containment on Memo only: "fuel" matches "FUEL STOP", and
                    // rows with a null or empty memo are excluded whenever this filter is set.
                    filter = filter.And(
                        C => !string.IsNullOrEmpty(C.Memo) && C.Memo.ToUpper().Contains(CardFilterGroup.Memo_PayeeFilter.ToUpper()));
                }

                if (CardFilterGroup.IDFromFilter != null && CardFilterGroup.IDComparerFrom != null)
                {
                    // Both the filter text and its comparer must be non-null; a row passes when
                    // the comparer's CompareTo against its EventId is zero or greater.
                    filter = filter.And(C => CardFilterGroup.IDComparerFrom.CompareTo(C.EventId) >= 0);
                }

                if (CardFilterGroup.IDToFilter != null && CardFilterGroup.IDComparerTo != null)
                {
                    filter = filter.And(C => CardFilterGroup.IDComparerTo.CompareTo(C.EventId) <= 0);
                }

                // Zero counts as unset, so a From of 0 adds no lower bound; From 10 with To 50
                // keeps amounts from 10 to 50 inclusive.
                if (CardFilterGroup.AmountFromFilter != default(decimal) && CardFilterGroup.AmountFromFilter != null)
                {
                    filter = filter.And(C => C.AmountValue >= CardFilterGroup.AmountFromFilter);
                }

                if (CardFilterGroup.AmountToFilter != default(decimal) && CardFilterGroup.AmountToFilter != null)
                {
                    filter = filter.And(C => C.AmountValue <= CardFilterGroup.AmountToFilter);
                }

                if (CardFilterGroup.SessionFromFilter != null)
                {
                    // Session bounds are inclusive and each side applies independently when set.
                    filter = filter.And(C => C.SessionDate >= CardFilterGroup.SessionFromFilter);
                }

                if (CardFilterGroup.SessionToFilter != null)
                {
                    filter = filter.And(C => C.SessionDate <= CardFilterGroup.SessionToFilter);
                }

                if (CardFilterGroup.Identifier != null)
                {
                    // How an identifier matches is decided by TimeBillingHelper.IsMatchIdentifier.
                    filter = filter.And(C => TimeBillingHelper.IsMatchIdentifier(CardFilterGroup.Identifier, C.Identifier));
                }

                // Filter foreign currencies
                if (CardFilterGroup.CurrencyFilters != null && CardFilterGroup.CurrencyFilters.Count() > 0)
                {
                    // An empty currency list behaves like null; once any currency is chosen, rows
                    // without a foreign currency are excluded.
                    filter = filter.And(t => t.ForeignCurrencyId != null && CardFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId.Value));
                }
            }

            return filter;
        }

        public override bool HasFilters
        {
            get
            {
                // False only when the journal is unset or 4, the period 13 option is None or
                // Exclude, and none of the listed group values is set; e.g. SourceJournal = 4
                // alone gives false, and cards, category, user IDs and currencies are not
                // consulted.
                return !(
                       (!this.SourceJournal.HasValue || this.SourceJournal == 4)
                       && (this.SelectedPeriod13Option == Period13Options.None
                       || this.SelectedPeriod13Option == Period13Options.Exclude)
                       && (!this.CardFilterGroup.AmountFromFilter.HasValue && !this.CardFilterGroup.AmountToFilter.HasValue
                           && this.CardFilterGroup.IDFromFilter == null
                           && this.CardFilterGroup.IDToFilter == null
                           && !this.CardFilterGroup.SessionFromFilter.HasValue
                           && !this.CardFilterGroup.SessionToFilter.HasValue
                           && this.CardFilterGroup.Memo_PayeeFilter == null
                           && this.CardFilterGroup.Identifier == null
                           )
                       );
            }
        }

        [ReportFilterProperty(ReportFilterType.Data)]
        public int? SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public Period13Options SelectedPeriod13Option { get; set; }

        /// <summary>
        /// Gets or sets the selected transaction category.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Data)]
        public IEnumerable<int> SelectedCategory { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public IEnumerable<int> SelectedCards { get; set; }

        [ReportFilterProperty(ReportFilterType.CardGroup)]
        public CardTransactionsFilterGroup CardFilterGroup
        {
            // Created on first access, so this getter never returns null.
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardTransactionsFilterGroup()); }
        }
    }
}
