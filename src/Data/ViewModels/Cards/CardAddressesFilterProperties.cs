/*
 * Holds the filter criteria of the card addresses report and turns them into a predicate over
 * address rows. BuildFilters starts from an always-true expression and ANDs in conditions for the
 * card ID lists and for the custom list descriptions and currency IDs of the card filter group.
 * Changing SelectedCardType clears that group and then raises CardTypeChanged, which the data view
 * model forwards to its own subscribers.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Entities = VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

    using Base;

    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;

    [Serializable]
    public class CardAddressesFilterProperties : ReportFilterProperties<Entities.RFCardAddressesDataModel>
    {
        public override void ResetFilters()
        {
            // Resets the group first; the assignment of otAll below resets it again only if the
            // card type actually changes.
            this.CardFilterGroup.Reset();

            this.CardSelectFilters = null;
            this.CardFilters = null;
            this.SelectedCardType = CardType.otAll;
            this.PostCodeFromFilter = String.Empty;
            this.PostCodeToFilter = String.Empty;
            this.LastContactBeforeFilter = null;
            this.RecontactByFilter = null;
            this.IdentifierFilter = String.Empty;
        }

        /// <summary>
        /// Keeps the event's backing field out of serialization, so a deserialized instance has no
        /// handlers until one is attached again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;

        protected void RaiseCardTypeChangedEvent(CardType newValue)
        {
            // Does nothing when nothing has subscribed to CardTypeChanged.
            var handler = this.CardTypeChanged;
            if (handler != null) handler(this, new CardTypeChangedEventArgs(newValue));
        }

        protected override Expression<Func<Entities.RFCardAddressesDataModel, bool>> BuildFilters()
        {
            // Starting from true lets each filter be ANDed on; with no filters set, every row
            // matches.
            Expression<Func<Entities.RFCardAddressesDataModel, bool>> predicate = PredicateBuilder.True<Entities.RFCardAddressesDataModel>();

            if (this.CardSelectFilters != null)
            {
                // The expression captures this, so the list is read when the predicate runs, not
                // when it is built.
                predicate = predicate.And(t => this.CardSelectFilters.Contains(t.Id));
            }

            if (this.CardFilters != null)
            {
                // When both lists are set a row must be in both: {1, 2} and {2, 3} keep only Id 2.
                predicate = predicate.And(t => this.CardFilters.Contains(t.Id));
            }

            if (this.CardFilterGroup != null)
            {
                if (!String.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1))
                {
                    // Exact match; rows whose custom list value is null or empty are always
                    // excluded once a description is chosen.
                    predicate = predicate.And(t => !String.IsNullOrEmpty(t.CustomList1) && t.CustomList1 == this.CardFilterGroup.CustomListDesc1);
                }

                if (!String.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(t => !String.IsNullOrEmpty(t.CustomList2) && t.CustomList2 == this.CardFilterGroup.CustomListDesc2);
                }

                if (!String.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(t => !String.IsNullOrEmpty(t.CustomList3) && t.CustomList3 == this.CardFilterGroup.CustomListDesc3);
                }

                // An empty currency list is treated like null and adds no condition.
                if (this.CardFilterGroup.CurrencyFilters != null && this.CardFilterGroup.CurrencyFilters.Count() > 0)
                {
                    // Rows with no foreign currency are excluded whenever a currency list is
                    // given.
                    predicate = predicate.And(t => t.ForeignCurrencyId.HasValue && this.CardFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId.Value));
                }
            }

            return predicate;
        }

        #region ReportFilterProperties Implementation

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public IEnumerable<Int32> CardSelectFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public IEnumerable<Int32> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public String IdentifierFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public String PostCodeFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public String PostCodeToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public DateTime? LastContactBeforeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public DateTime? RecontactByFilter { get; set; }

        private CardType _SelectedCardType;
        [ReportFilterProperty(ReportFilterType.FilterWindow)]
        public CardType SelectedCardType
        {
            get
            {
                return this._SelectedCardType;
            }
            set
            {
                // The old value is kept so that a reset and event happen only on an actual change;
                // assigning the same type does nothing extra.
                var tmp = this._SelectedCardType;
                this._SelectedCardType = value;

                if (tmp != this._SelectedCardType)
                {
                    // Clears the group before raising the event, so handlers see the cleared
                    // custom list and currency filters.
                    this.CardFilterGroup.Reset();

                    this.RaiseCardTypeChangedEvent(this._SelectedCardType);
                }
            }
        }

        private CardAddressesCardFilterGroup _cardFilterGroup;
        [ReportFilterProperty(ReportFilterType.AdvancedFilters)]
        public CardAddressesCardFilterGroup CardFilterGroup
        {
            get
            {
                // Created on first read and never replaced, having no setter; Reset changes this
                // same instance.
                return this._cardFilterGroup ?? (this._cardFilterGroup = new CardAddressesCardFilterGroup());
            }
        }

        #endregion
    }
}
