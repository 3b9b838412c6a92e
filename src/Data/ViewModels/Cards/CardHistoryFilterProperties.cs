/*
 * Builds the row predicate for card history reports from a list of card ids and the three
 * custom-list descriptions held in CardFilterGroup. Each criterion that is set adds an And clause,
 * so with none set every row passes. HasFilters adds the custom lists to whatever the base class
 * counts as active.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    [Serializable]
    public class CardHistoryFilterProperties : ReportFilterProperties<RFCardHistoryDataModel>, ICardHistoryFilterProperties
    {
        [ReportFilterProperty(ReportFilterType.Entity)]
        public IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// The explicit interface member returns null; callers that use the concrete type get the
        /// CardHistoryFilterGroup below instead.
        /// </summary>
        CardSummaryCardFilterGroup ICardHistoryFilterProperties.CardFilterGroup
        {
            get { return null; }
        }

        private CardHistoryFilterGroup _cardHistoryFilterGroup;

        /// <summary>
        /// Created on first access, so it is never null; the null check in BuildFilters therefore
        /// always passes.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Prototype)]
        public CardHistoryFilterGroup CardFilterGroup
        {
            get
            {
                if (_cardHistoryFilterGroup == null)
                {
                    _cardHistoryFilterGroup = new CardHistoryFilterGroup();
                }

                return _cardHistoryFilterGroup;
            }
        }

        /// <summary>
        /// Nulls the card id list, which turns that filter off, and empties the three descriptions.
        /// </summary>
        public override void ResetFilters()
        {
            CardFilters = null;
            CardFilterGroup.Reset();
        }

        protected override Expression<Func<RFCardHistoryDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFCardHistoryDataModel, bool>> filter = PredicateBuilder.True<RFCardHistoryDataModel>();

            if (CardFilters != null)
            {
                // Matches on CardSummary.CardId; an empty, non-null list excludes every row.
                filter = filter.And(t => CardFilters.Contains(t.CardSummary.CardId));
            }

            if (CardFilterGroup != null)
            {
                // Each description must match the card's custom-list value exactly; for example,
                // setting only CustomListDesc2 to "North" keeps rows whose CustomList2 equals
                // "North".
                if (string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) == false)
                {
                    filter = filter.And(t => t.CardSummary.CustomList1 == CardFilterGroup.CustomListDesc1);
                }

                if (string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) == false)
                {
                    filter = filter.And(t => t.CardSummary.CustomList2 == CardFilterGroup.CustomListDesc2);
                }

                if (string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3) == false)
                {
                    filter = filter.And(t => t.CardSummary.CustomList3 == CardFilterGroup.CustomListDesc3);
                }
            }

            return filter;
        }

        /// <summary>
        /// Counts a custom list as active only when its description is non-empty, matching the rule
        /// BuildFilters uses.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return base.HasFilters
                    || string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) == false
                    || string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) == false
                    || string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3) == false;
            }
        }
    }
}
