using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Filter state of the analyse sales reports by card (customer or salesperson): the selected
    /// cards, the identifier text, the zero-balance switch, the card custom lists and the
    /// currencies. The FY comparison and multi-period reports derive from it and build their own
    /// predicate; the plain analyse sales reports use it as it is.
    /// </summary>
    [Serializable]
    public class AnalyseSalesBaseFilterProperties<DM> : ReportFilterProperties<DM>, IAnalyseSalesBaseFilterProperties
        where DM : RFAnalyseSalesBaseDataModel
    {
        private CardSummaryCardFilterGroup _cardFilterGroup;
        private AnalyseSalesBaseFilterGroup _saleFilterGroup;

        public override void ResetFilters()
        {
            CardFilters = null;
            Identifier = null;
            IncludeZeroBalance = false;
            CardFilterGroup.Reset();
            SaleFilterGroup.Reset();
        }

        /// <summary>
        /// Each filter that is set is ANDed onto an always-true start, so with none set every row
        /// passes.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var filter = PredicateBuilder.True<DM>();
            if (!IncludeZeroBalance)
            {
                filter = filter.And(a => a.TotalSales != 0);
            }

            if (!string.IsNullOrEmpty(Identifier))
            {
                // Every character must occur somewhere in the card identifier, in any order.
                foreach (char alphabet in Identifier.ToCharArray())
                {
                    string myAlphabet = alphabet.ToString();
                    filter = filter.And(a => a.Card != null && a.Card.Identifier != null && a.Card.Identifier.Contains(myAlphabet));
                }
            }

            if (CardFilters != null)
            {
                filter = filter.And(t => CardFilters.Contains(t.Id));
            }

            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
            {
                filter = filter.And(t => t.Card != null && t.Card.CustomList1 == CardFilterGroup.CustomListDesc1);
            }
            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
            {
                filter = filter.And(t => t.Card != null && t.Card.CustomList2 == CardFilterGroup.CustomListDesc2);
            }
            if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
            {
                filter = filter.And(t => t.Card != null && t.Card.CustomList3 == CardFilterGroup.CustomListDesc3);
            }

            if (SaleFilterGroup.CurrencyFilters != null)
            {
                filter = filter.And(t => SaleFilterGroup.CurrencyFilters.Contains(t.CurrencyId));
            }

            return filter;
        }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public string Identifier { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IncludeZeroBalance { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// Created on first read and then kept, so the additional filters window always edits
        /// the same group.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Common)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        [ReportFilterProperty(ReportFilterType.Common)]
        public AnalyseSalesBaseFilterGroup SaleFilterGroup
        {
            get { return _saleFilterGroup ?? (_saleFilterGroup = new AnalyseSalesBaseFilterGroup()); }
        }

        /// <summary>
        /// IncludeZeroBalance counts only when true, since false is the reset default; an empty
        /// identifier or custom list does not count.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return CardFilters != null
                    || IncludeZeroBalance
                    || !string.IsNullOrEmpty(Identifier)
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)
                    || SaleFilterGroup.CurrencyFilters != null;
            }
        }
    }
}
