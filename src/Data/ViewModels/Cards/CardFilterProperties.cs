/*
 * Holds the filter values for a card report and turns them into one predicate over card data
 * models. ResetFilters clears every value, HasFilters reports whether any differ from their
 * cleared state, and BuildFilters starts from an always-true expression and ANDs in one clause per
 * filter that is set. Setting a different SelectedCardType clears the card filter group and then
 * raises CardTypeChanged. The filter group is created on first access and shared by the reset, the
 * setter and the predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    [System.Serializable]
    public class CardFilterProperties<TRfCardDataModel> : ReportFilterProperties<TRfCardDataModel>, ICardFilterProperties
         where TRfCardDataModel : RFCardDataModel
    {
        public CardFilterProperties()
        {
            // Uses the same shared empty instance that HasFilters and BuildFilters compare against
            // by reference, so only this instance counts as no selection.
            CardSelectFilters = Enumerable.Empty<int>();

        }

        public override void ResetFilters()
        {
            // Resets the existing group in place rather than replacing it, because the property
            // has no setter.
            CardFilterGroup.Reset();
            CardSelectFilters = Enumerable.Empty<int>();
            CardFilters = null;
            SelectedCardType = CardType.None;
            IdentifierFilter = string.Empty;
            PostCodeFromFilter = string.Empty;
            PostCodeToFilter = string.Empty;
            LastContactBeforeFilter = null;
            RecontactByFilter = null;
        }

        public override bool HasFilters
        {
            get
            {
                // These are reference checks for the sequences and value checks for the strings,
                // so a null string here counts as a set filter.
                return (CardSelectFilters != Enumerable.Empty<int>() || CardFilters != null || SelectedCardType != CardType.None ||
                        IdentifierFilter != string.Empty || PostCodeFromFilter != string.Empty
                       || PostCodeToFilter != string.Empty|| LastContactBeforeFilter != null || RecontactByFilter != null);
            }
        }

        protected override Expression<Func<TRfCardDataModel, bool>> BuildFilters()
        {
            // With no filters set, the always-true start lets every card through.
            Expression<Func<TRfCardDataModel, bool>> predicate = PredicateBuilder.True<TRfCardDataModel>();

            if (CardSelectFilters != null && CardSelectFilters != Enumerable.Empty<int>())
            {
                // The lambda captures this object, so the property is read when the expression is
                // evaluated, not when it is built.
                predicate = predicate.And(t => CardSelectFilters.Contains(t.Id));
            }
            if (CardFilters != null)
            {
                predicate = predicate.And(t => CardFilters.Contains(t.Id));
            }
            // The getter never returns null, so this block always runs and only the inner checks
            // decide.
            if (CardFilterGroup != null)
            {
                if (!String.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    predicate = predicate.And(t => t.CustomListValue1 == CardFilterGroup.CustomListDesc1);
                }
                if (!String.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(t => t.CustomListValue2 == CardFilterGroup.CustomListDesc2);
                }
                if (!String.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(t => t.CustomListValue3 == CardFilterGroup.CustomListDesc3);
                }
                if (CardFilterGroup.CurrencyFilters != null && CardFilterGroup.CurrencyFilters.Any())
                {
                    // Cards with no foreign currency are excluded whenever a currency filter is
                    // set.
                    predicate = predicate.And(t => t.ForeignCurrencyId.HasValue && CardFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId.Value));
                }
            }

            if (!string.IsNullOrEmpty(IdentifierFilter))
            {
                // Matches when the identifier contains each character of the filter, in any order
                // and case-sensitively; filter "AB1" matches "1XBA".
                predicate = predicate.And(t => !string.IsNullOrEmpty(t.Identifier) && IdentifierFilter.ToCharArray().All(c => t.Identifier.Contains(c)));
            }
            
            if (!string.IsNullOrEmpty(PostCodeFromFilter))
            {
                string postCodeFrom = PostCodeFromFilter.ToUpper();
                // All-digit postcodes are padded to eight digits so ordinal comparison orders them
                // numerically: "123" becomes "00000123" and sorts before "1000" as "00001000",
                // whereas the raw strings sort the other way.
                if (StringUtility.IsDigit(postCodeFrom))
                {
                    postCodeFrom = int.Parse(postCodeFrom).ToString("0000000#");
                }

                // The stored postcode is normalised the same way; the lower bound is inclusive and
                // cards with no postcode are excluded.
                predicate = predicate.And(s => !String.IsNullOrEmpty(s.Postcode) && (String.CompareOrdinal((StringUtility.IsDigit(s.Postcode) ? int.Parse(s.Postcode).ToString("0000000#") : s.Postcode), postCodeFrom) >= 0));
            }

            if (!string.IsNullOrEmpty(PostCodeToFilter))
            {
                string postCodeTo = PostCodeToFilter.ToUpper();
                if (StringUtility.IsDigit(postCodeTo))
                {
                    postCodeTo = int.Parse(postCodeTo).ToString("0000000#");
                }
                // The upper bound is also inclusive, so equal From and To values select that
                // single postcode.
                predicate = predicate.And(s => !String.IsNullOrEmpty(s.Postcode) && (String.CompareOrdinal((StringUtility.IsDigit(s.Postcode) ? int.Parse(s.Postcode).ToString("0000000#") : s.Postcode), postCodeTo) <= 0));
            }
            return predicate;
        }

        /// <summary>
        /// Applies NonSerialized to the event's backing field, so subscribers are not serialized
        /// with the filter object.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;

        protected void RaiseCardTypeChangedEvent(CardType newValue)
        {
            // Copying to a local keeps the null check and the call on the same delegate even if a
            // handler unsubscribes in between.
            var handler = CardTypeChanged;
            if (handler != null)
            {
                handler(this, new CardTypeChangedEventArgs(newValue));
            }
        }

        private CardType _selectedCardType;
        [ReportFilterProperty(ReportFilterType.Parameter)]
        public CardType SelectedCardType
        {
            get
            {
                return _selectedCardType;
            }

            set
            {
                // when change card type it will be reset card selection.
                
                // check if the value is equal to the existing value. If it is, return.
                if (_selectedCardType == value)
                {
                    return;
                }

                // The new value is stored before the reset and the event, so handlers already see
                // it.
                _selectedCardType = value;

                //Reset selected criteria
                CardFilterGroup.Reset();
                RaiseCardTypeChangedEvent(_selectedCardType);
            }
        }

        [ReportFilterProperty(ReportFilterType.Parameter)]
        public IEnumerable<int> CardSelectFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Parameter)]
        public IEnumerable<int> CardFilters { get; set; }

        private CardSummaryCardFilterGroup _cardFilterGroup;
        [ReportFilterProperty(ReportFilterType.Dynamic)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            // Created lazily on first read and then reused, so callers never receive null.
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        [ReportFilterProperty(ReportFilterType.Parameter)]
        public string IdentifierFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Parameter)]
        public string PostCodeFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Parameter)]
        public string PostCodeToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Parameter)]
        public DateTime? LastContactBeforeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Parameter)]
        public DateTime? RecontactByFilter { get; set; }
    }
}
