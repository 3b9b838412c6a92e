/*
 * Holds the additional filters for the supplier payments report and turns them into one predicate
 * over payment rows. BuildFilters starts from an always-true expression and ANDs a condition onto
 * it for each set filter, so with nothing set every row passes. HasFilters checks the same
 * conditions, and ResetFilters returns each to its unset state.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities.Linq;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public class SupplierPaymentsFilterProperties : ReportFilterProperties<RFSupplierPaymentsDataModel>, ISupplierPaymentsFilterProperties
    {
        private CardSummaryCardFilterGroup _cardFilterGroup;

        public SupplierPaymentsFilterProperties()
        {
            
        }


        /// <summary>
        /// An empty Identifier counts as unset in BuildFilters and HasFilters, the same as null.
        /// </summary>
        public override void ResetFilters()
        {
            CardFilters = null;
            Identifier = string.Empty;
            CardFilterGroup.Reset();
        }

        protected override Expression<Func<RFSupplierPaymentsDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFSupplierPaymentsDataModel, bool>> filter = PredicateBuilder.True<RFSupplierPaymentsDataModel>();

			// A non-null but empty list still adds a condition that no row can meet, and
			// HasFilters reports it as set.
			if (CardFilters != null)
			{
			    filter = filter.And(t => CardFilters.Contains(t.Supplier.Id));
			}

			if (this.Identifier != null && this.Identifier.Length > 0)
			{
			    // Each character is tested on its own, so order and repeats are ignored: "AB"
			    // matches an identifier of "BXA".
			    foreach (char ch in this.Identifier.ToCharArray())
			    {
			        // Each lambda captures its own copy of the character, so every condition tests
			        // a different one.
			        string myAlphabet = ch.ToString();
			        filter = filter.And(a => !string.IsNullOrEmpty(a.Supplier.Identifier) && a.Supplier.Identifier.Contains(myAlphabet));
			    }
			}

			if (CardFilterGroup != null)
			{
			    if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
			    {
			        // The lambda reads CardFilterGroup through this object when the predicate
			        // runs, not when it is built.
			        filter = filter.And(t => t.Supplier != null && t.Supplier.CustomListValue1 == CardFilterGroup.CustomListDesc1);
			    }

			    if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
			    {
			        filter = filter.And(t => t.Supplier != null && t.Supplier.CustomListValue2 == CardFilterGroup.CustomListDesc2);
			    }

			    if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
			    {
			        filter = filter.And(t => t.Supplier != null && t.Supplier.CustomListValue3 == CardFilterGroup.CustomListDesc3);
			    }
			}

			return filter;
        }

        #region <<< Filters >>>

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilter)]
        public string Identifier { get; set; }

        [ReportFilterProperty(ReportFilterType.AdditionalFilterGroup)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            // Never null; the group is created on first read and kept for the object's lifetime.
            get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
        }

        public override bool HasFilters
        {
            get
            {
                return CardFilters != null ||
                    (this.Identifier != null && this.Identifier.Length > 0) ||
                    !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) ||
                    !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) ||
                    !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3);
            }
        }

        #endregion

    }
}
