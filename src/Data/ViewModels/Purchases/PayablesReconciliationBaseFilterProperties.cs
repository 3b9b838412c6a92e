/*
 * Holds the filter settings for payables reconciliation reports and turns them into one predicate
 * over report rows. BuildFilters starts from an always-true expression and ANDs one condition for
 * each filter that is set. ResetFilters returns the settings to the values a new instance has.
 * HasFilters reports whether any setting is active, and it counts the original-currency switch
 * only when multi-currency is on.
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
	[Serializable]
	public class PayablesReconciliationBaseFilterProperties<DM> : ReportFilterProperties<DM>, IPayablesReconciliationBaseFilterProperties where DM : RFPayablesReconciliationBaseDataModel
	{
		public PayablesReconciliationBaseFilterProperties()
		{
			// Starts as true, and ResetFilters restores the same value so that a reset matches a
			// fresh instance.
			IsUsingOriginalCurrency = true;
		}

		public override void ResetFilters()
		{
			CardFilters = null;
			CurrencyFilters = null;
			Identifier = string.Empty;
			UseBillTerms = false;
			IncludeZeroBalance = false;
			ShowOriginatingCurrency = false;
			IsUsingOriginalCurrency = true;
			// The group is reset in place because the property has no setter and is created on
			// first read.
			CardFilterGroup.Reset();
		}

		protected override Expression<Func<DM, bool>> BuildFilters()
		{
			Expression<Func<DM, bool>> result = PredicateBuilder.True<DM>();

			// Additional datamodel-specific filters
			if (!IncludeZeroBalance)
			{
				// Rows with a zero amount due are dropped unless IncludeZeroBalance is set.
				result = result.And(a => a.TotalAmountDue != 0);
			}
			if (Identifier != null && Identifier.Length > 0)
			{
				// Each character becomes its own condition. For example, "AB" keeps only rows
				// whose Identifiers contain both "A" and "B". The copy into myAlphabet gives each
				// lambda its own captured value.
				foreach (char alphabet in Identifier)
				{
					var myAlphabet = alphabet.ToString();
					result = result.And(a => a.Identifiers.Contains(myAlphabet));
				}
			}
			if (CurrencyFilters != null)
			{
				// The lambda captures this, so CurrencyFilters is read when the predicate runs,
				// not when it is built. An empty, non-null list matches no rows.
				result = result.And(t => CurrencyFilters.Contains(t.ForeignCurrencyId));
			}
			if (CardFilters != null)
			{
				result = result.And(t => CardFilters.Contains(t.CardId));
			}
			if (CardFilterGroup != null)
			{
				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
				{
					result = result.And(t => t.CustomList1 == CardFilterGroup.CustomListDesc1);
				}
				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
				{
					result = result.And(t => t.CustomList2 == CardFilterGroup.CustomListDesc2);
				}
				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
				{
					result = result.And(t => t.CustomList3 == CardFilterGroup.CustomListDesc3);
				}
				// The group's currency list is applied only when it holds at least one id, so an
				// empty list filters nothing.
				if (CardFilterGroup.CurrencyFilters != null && CardFilterGroup.CurrencyFilters.Count() > 0)
				{
					result = result.And(t => CardFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId));
				}
			}
			return result;
		}

		[ReportFilterProperty(ReportFilterType.Standard)]
		public IEnumerable<int> CardFilters { get; set; }

		[ReportFilterProperty(ReportFilterType.Standard)]
		public bool UseBillTerms { get; set; }

		[ReportFilterProperty(ReportFilterType.Standard)]
		public bool IncludeZeroBalance { get; set; }

		[ReportFilterProperty(ReportFilterType.Standard)]
		public string Identifier { get; set; }

		[ReportFilterProperty(ReportFilterType.Standard)]
		public bool IsUsingOriginalCurrency { get; set; }

		[ReportFilterProperty(ReportFilterType.CardFilterGroup)]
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
		CardSummaryCardFilterGroup _cardFilterGroup = null;

		[ReportFilterProperty(ReportFilterType.Standard)]
		public bool ShowOriginatingCurrency { get; set; }

		[ReportFilterProperty(ReportFilterType.Standard)]
		public IEnumerable<int> CurrencyFilters { get; set; }

		public override bool HasFilters
		{
			get
			{
				bool hasFilters = CardFilters != null
					|| CurrencyFilters != null
					|| (Identifier != null && Identifier.Length > 0)
					|| UseBillTerms == true
					|| IncludeZeroBalance == true
					|| ShowOriginatingCurrency == true
					|| !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
					|| !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
					|| !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3);

				// With multi-currency on, switching away from original currency counts as a filter
				// by itself. Otherwise a non-null group currency list is enough.
				if (VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency && !IsUsingOriginalCurrency)
					hasFilters = true;
				else
					hasFilters |= CardFilterGroup.CurrencyFilters != null;

				return hasFilters;
			}
		}
	}
}
