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
    /// Filter state shared by the supplier analyse purchases reports: identifier, zero balance,
    /// the suppliers chosen on the ribbon, the supplier custom lists and the currency group. The
    /// zero balance test depends on each report's amounts, so derived classes apply it on top of
    /// BuildFilters.
    /// </summary>
    [Serializable]
    public abstract class AnalysePurchasesBaseFilterProperties<DM> : ReportFilterProperties<DM>, IAnalysePurchasesBaseFilterProperties
        where DM : RFAnalysePurchasesBaseDataModel
    {
        #region Members

        private CardSummaryCardFilterGroup _cardFilterGroup;
        private AnalysePurchasesBaseFilterGroup _purchaseFilterGroup;

        #endregion Members

        #region Methods

        public override void ResetFilters()
        {
            Identifier = null;
            IncludeZeroBalance = false;
            CardFilters = null;
            CardFilterGroup.Reset();
            PurchaseFilterGroup.Reset();
        }

        /// <summary>
        /// ANDs one condition per set filter onto an always-true start. A null list means no
        /// restriction; a non-null empty list matches no row.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<DM>();

            // Every letter of the identifier must appear in the supplier's identifier, in any
            // order.
            if (!string.IsNullOrEmpty(Identifier))
            {
                var identifier = Identifier;
                predicate = predicate.And(t => t.Card != null && !string.IsNullOrEmpty(t.Card.Identifier)
                    && identifier.All(c => t.Card.Identifier.Contains(c)));
            }

            if (CardFilters != null)
            {
                var cards = CardFilters;
                predicate = predicate.And(t => cards.Contains(t.Id));
            }

            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
            {
                var list1 = CardFilterGroup.CustomListDesc1;
                predicate = predicate.And(t => t.Card != null && t.Card.CustomList1 == list1);
            }

            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
            {
                var list2 = CardFilterGroup.CustomListDesc2;
                predicate = predicate.And(t => t.Card != null && t.Card.CustomList2 == list2);
            }

            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
            {
                var list3 = CardFilterGroup.CustomListDesc3;
                predicate = predicate.And(t => t.Card != null && t.Card.CustomList3 == list3);
            }

            if (PurchaseFilterGroup.CurrencyFilters != null)
            {
                var currencies = PurchaseFilterGroup.CurrencyFilters;
                predicate = predicate.And(t => t.Currency != null && currencies.Contains(t.Currency.Id));
            }

            return predicate;
        }

        #endregion Methods

        #region Properties

        [ReportFilterProperty(ReportFilterType.Primary)]
        public string Identifier { get; set; }

        /// <summary>
        /// False (the reset state) hides suppliers with nothing purchased in the range.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Suppliers chosen on the ribbon. Null means every supplier.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        [ReportFilterProperty(ReportFilterType.Additional)]
        public AnalysePurchasesBaseFilterGroup PurchaseFilterGroup
        {
            get { return _purchaseFilterGroup ?? (_purchaseFilterGroup = new AnalysePurchasesBaseFilterGroup()); }
        }

        public override bool HasFilters
        {
            get
            {
                return !string.IsNullOrEmpty(Identifier)
                    || IncludeZeroBalance
                    || CardFilters != null
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)
                    || PurchaseFilterGroup.CurrencyFilters != null;
            }
        }

        #endregion Properties
    }
}
