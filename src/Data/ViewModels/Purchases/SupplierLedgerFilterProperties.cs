/*
 * Holds the supplier ledger's filter settings and turns them into one predicate over ledger rows.
 * The settings are the identifier text, a list of card ids and three custom-list values from the
 * card filter group. Each setting adds a condition only when it is set, and the conditions are
 * joined with And, starting from an always-true predicate. With nothing set, every row passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	[Serializable()]
	public class SupplierLedgerFilterProperties : 
		ReportFilterProperties<RFSupplierLedgerDataModel>, ISupplierLedgerFilterProperties
	{
		private CardSummaryCardFilterGroup _cardFilterGroup = null;

		public override void ResetFilters()
		{
			Identifier = string.Empty;
			CardFilters = null;
			this.CardFilterGroup.Reset();
		}

		protected override Expression<Func<RFSupplierLedgerDataModel, bool>> BuildFilters()
		{
			var result = PredicateBuilder.True<RFSupplierLedgerDataModel>();

			// Each character of Identifier becomes its own Contains test, so characters are
			// matched independently and in any order. For example, "AB" keeps a card identifier
			// "BXA" but drops "AX". Cards with an empty identifier never match.
			if (!string.IsNullOrEmpty(Identifier))
			{
				result = Identifier.ToCharArray().Select(alphabet => alphabet.ToString()).
					Aggregate(result, (current, myAlphabet) => PredicateBuilder.And(current, a => !string.IsNullOrEmpty(a.Card.Identifier) && 
					                                                                               a.Card.Identifier.Contains(myAlphabet)));
			}
			// A list that is non-null but empty leaves no row matching.
			if (CardFilters != null)
			{
				result = PredicateBuilder.And(result, t => CardFilters.Contains(t.Card.Id));
			}
			// The group getter creates the group on demand, so this test always passes. The
			// lambdas read CardFilterGroup when they are evaluated, not when they are built.
			if (CardFilterGroup != null)
			{
				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
				{
					result = PredicateBuilder.And(result, t => t.Card != null && t.Card.CustomList1 == CardFilterGroup.CustomListDesc1);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
				{
					result = PredicateBuilder.And(result, t => t.Card != null && t.Card.CustomList2 == CardFilterGroup.CustomListDesc2);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
				{
					result = PredicateBuilder.And(result, t => t.Card != null && t.Card.CustomList3 == CardFilterGroup.CustomListDesc3);
				}
			}
			return result;
		}

		#region Properties

		[ReportFilterProperty(ReportFilterType.Filter)]
		public IEnumerable<int> CardFilters { get; set; }

		[ReportFilterProperty(ReportFilterType.Filter)]
		public string Identifier { get; set; }

		[ReportFilterProperty(ReportFilterType.CustomListFilter)]
		public CardSummaryCardFilterGroup CardFilterGroup
		{
			get
			{
				return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup());
			}
		}

		#endregion

		#region IReportFilterProperties Members
		/// <summary>
		/// Empty strings count as unset, which matches the tests in BuildFilters.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				return CardFilters != null || !string.IsNullOrEmpty(Identifier) ||
					   !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) ||
					   !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3);
			}
		}

		#endregion
	}
}
