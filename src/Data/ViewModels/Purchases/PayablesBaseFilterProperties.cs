/*
 * Holds the filter settings for payables reports and turns them into one predicate over the report
 * rows. BuildFilters starts from an always-true expression and ANDs one clause per active setting:
 * balance, identifier letters, currencies, cards, and the card group's custom lists and
 * currencies. ResetFilters puts the settings back to their defaults, and HasFilters reports
 * whether any setting differs from them. The card filter group is created on first access and
 * shared by these members.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.API.Filters;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using VALNEVIK.Huxley.RF.Reports.Properties;
    using VALNEVIK.Huxley.UI.API.Enums;
    using VALNEVIK.Huxley.Utilities.Linq;

    [Serializable()]
    public class PayablesBaseFilterProperties<DM> : ReportFilterProperties<DM>, IPayablesBaseFilterProperties
        where DM : RFPayablesBaseDataModel
    {
        CardSummaryCardFilterGroup _cardFilterGroup;
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            // Starting from true means every row passes when no setting is active.
            Expression<Func<DM, bool>> filterPredicate = PredicateBuilder.True<DM>();

            // Zero-balance rows are dropped unless the user opts in, and after a reset they are
            // dropped.
            if (!IncludeZeroBalance)
            {
                filterPredicate = filterPredicate.And(a => a.TotalAmountDue != (decimal)0);
            }

            // Each character of Identifier must occur somewhere in the row's Identifiers, in any
            // order: "AB" keeps a row with "BXA" but not one with "AX". Each clause captures its
            // own iteration's character.
            if (Identifier != null && Identifier.Length > 0)
            {
                foreach (char myAlphabet in Identifier.ToCharArray())
                {
                    filterPredicate = filterPredicate.And(a => a.Identifiers.Contains(myAlphabet.ToString()));
                }
            }

            // Null means no currency restriction, while a non-null but empty list matches no row,
            // since Contains is then always false.
            if (CurrencyFilters != null)
            {
                filterPredicate = filterPredicate.And(t => CurrencyFilters.Contains(t.ForeignCurrencyId));
            }

            if (CardFilters != null)
            {
                filterPredicate = filterPredicate.And(t => CardFilters.Contains(t.CardId));
            }

            // These clauses read CardFilterGroup when the predicate is evaluated, not when it is
            // built, so they see the group's values at that time.
            if (CardFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    filterPredicate = filterPredicate.And(t => t.CustomList1 == CardFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    filterPredicate = filterPredicate.And(t => t.CustomList2 == CardFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    filterPredicate = filterPredicate.And(t => t.CustomList3 == CardFilterGroup.CustomListDesc3);
                }
                // Unlike CurrencyFilters above, an empty group currency list is skipped instead of
                // matching nothing.
                if (CardFilterGroup.CurrencyFilters != null && CardFilterGroup.CurrencyFilters.Count() > 0)
                {
                    filterPredicate = filterPredicate.And(t => CardFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId));
                }
            }

            return filterPredicate;
        }

        public PayablesBaseFilterProperties()
        {
        }

        /// <summary>
        /// Defaults are no card, currency or identifier filter, bill terms off, zero balances
        /// hidden and original currency on. Reading CardFilterGroup here creates the group if it
        /// does not exist yet.
        /// </summary>
        public override void ResetFilters()
        {
            CardFilters = null;
            CurrencyFilters = null;
            Identifier = string.Empty;
            UseBillTerms = false;
            IncludeZeroBalance = false;
            IsUsingOriginalCurrency = true;
            ShowOriginatingCurrency = false;
            CardFilterGroup.Reset();
        }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public bool UseBillTerms { get; set; }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public bool IncludeZeroBalance { get; set; }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public string Identifier { get; set; }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public bool IsUsingOriginalCurrency { get; set; }

        [ReportFilterProperty(ReportFilterType.Delegate)]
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

        [ReportFilterProperty(ReportFilterType.Filter)]
        public bool ShowOriginatingCurrency { get; set; }

        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        /// <summary>
        /// True when any setting differs from its default. A non-null card or currency list counts
        /// even if empty. With everything else cleared, multi-currency on and
        /// IsUsingOriginalCurrency false still count as filtered.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return !(
                    (CardFilters == null && CurrencyFilters == null) &&
                    String.IsNullOrEmpty(this.Identifier) &&
                        !UseBillTerms &&
                        !IncludeZeroBalance &&
                        !ShowOriginatingCurrency &&
                        String.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) &&
                        String.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) &&
                        String.IsNullOrEmpty(CardFilterGroup.CustomListDesc3) &&
                    !(RFDataViewModelFactory.UseMultiCurrency && !IsUsingOriginalCurrency) &&
                        CardFilterGroup.CurrencyFilters == null
                    );
            }
        }
    }
}
