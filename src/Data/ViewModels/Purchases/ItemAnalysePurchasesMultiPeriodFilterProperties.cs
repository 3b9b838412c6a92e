/*
 * Forwards item ids, the zero-balance flag and the analyse mode to a host filter-properties
 * object, and turns them into a LINQ predicate over item purchase rows. BuildFilters starts from
 * an always-true predicate. Unless zero balances are included, it keeps only items with a nonzero
 * value in the chosen period window. It then narrows to the listed item ids. The item filter group
 * is created lazily over the host's group, ResetFilters restores the defaults, and HasFilters
 * reports any departure from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	[Serializable]
	public class ItemAnalysePurchasesMultiPeriodFilterProperties : ReportFilterProperties<RFItemAnalysePurchasesMultiPeriodDataModel,RfItemAnalysePurchasesMultiPeriodFilterProperties>,
		IItemAnalysePurchasesMultiPeriodFilterProperties
	{
		/// <summary>
		/// Supplies StartPeriod and EndPeriod when the predicate is built; it is marked
		/// NonSerialized, so it is left out of serialized state.
		/// </summary>
		[NonSerialized] private readonly IItemAnalysePurchasesMultiPeriodDataViewModel _dataViewModel;
		/// <summary>
		/// Cache for the lazily built wrapper, which is why it is not readonly.
		/// </summary>
		private ItemFilterGroup _itemFilterGroup;

		public ItemAnalysePurchasesMultiPeriodFilterProperties(IItemAnalysePurchasesMultiPeriodDataViewModel dataViewModel)
		{
			_dataViewModel = dataViewModel;
			// The default mode matches ResetFilters and the baseline that HasFilters compares
			// against.
			AnalyseMode = ItemAnalysePurchasesMode.DollarsBought;
		}

		public override void ResetFilters()
		{
			ItemFilters = null;
			IncludeZeroBalance = false;
			AnalyseMode = ItemAnalysePurchasesMode.DollarsBought;
			ItemFilterGroup.Reset();
		}

		protected override Expression<Func<RFItemAnalysePurchasesMultiPeriodDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFItemAnalysePurchasesMultiPeriodDataModel, bool>> predicate = PredicateBuilder.True<RFItemAnalysePurchasesMultiPeriodDataModel>();
			if (!IncludeZeroBalance)
			{
				// Periods are 1-based and inclusive: StartPeriod 3 and EndPeriod 5 give a skip of
				// 2 and a take of 3, so array elements 2, 3 and 4 are checked. If EndPeriod is
				// below StartPeriod, the take count is zero or less, nothing is taken, and every
				// row fails Any.
				var skipCount = _dataViewModel.StartPeriod - 1;
				var takeLength = _dataViewModel.EndPeriod - _dataViewModel.StartPeriod + 1;

				if (AnalyseMode == ItemAnalysePurchasesMode.DollarsBought)
				{
					// Rows with a null period array are excluded. The getter only ever yields
					// DollarsBought or UnitsBought, so exactly one of the two branches runs.
					predicate = predicate.And(a => a.PurchasesPeriods != null && a.PurchasesPeriods.Skip(skipCount).Take(takeLength).Any(v => v != 0));
				}
				else if (AnalyseMode == ItemAnalysePurchasesMode.UnitsBought)
				{
					predicate = predicate.And(a => a.UnitsBoughtPeriods != null && a.UnitsBoughtPeriods.Skip(skipCount).Take(takeLength).Any(v => v != 0));
				}
			}

			if (ItemFilters != null)
			{
				// The lambda captures this, so ItemFilters is read when the predicate is
				// evaluated, not when it is built. A non-null empty list excludes every row.
				predicate = predicate.And(p => ItemFilters.Contains(p.Id));
			}

			return predicate;
		}

		[ReportFilterProperty(ReportFilterType.CriteriaList)]
		public IEnumerable<Int32> ItemFilters
		{
			get { return FilterProperties.ItemFilters; }
			set { FilterProperties.ItemFilters = value; }
		}

		[ReportFilterProperty(ReportFilterType.CriteriaList)]
		public Boolean IncludeZeroBalance
		{
			get
			{
				return FilterProperties.IncludeZeroBalance;
			}

			set
			{
				FilterProperties.IncludeZeroBalance = value;
			}
		}

		[ReportFilterProperty(ReportFilterType.CriteriaList)]
		public ItemAnalysePurchasesMode AnalyseMode
		{
			// The host filter properties hold their own mode enum; it is mapped value by value.
			get
			{
				// Any host value other than UnitsBought, including an unexpected one, reads back
				// as DollarsBought.
				switch (FilterProperties.AnalyseMode)
				{
					case VALNEVIK.Huxley.Report.API.FilterProperties.Purchases.AnalysePurchasesMode.UnitsBought:
						return ItemAnalysePurchasesMode.UnitsBought;
					default:
						return ItemAnalysePurchasesMode.DollarsBought;
				}
			}

			set
			{
				FilterProperties.AnalyseMode = value == ItemAnalysePurchasesMode.UnitsBought
					? VALNEVIK.Huxley.Report.API.FilterProperties.Purchases.AnalysePurchasesMode.UnitsBought
					: VALNEVIK.Huxley.Report.API.FilterProperties.Purchases.AnalysePurchasesMode.DollarsBought;
			}
		}

		[ReportFilterProperty(ReportFilterType.FilterGroup)]
		public ItemFilterGroup ItemFilterGroup
		{
			// Built once over the host's item filter group, so its description edits land in the
			// host's group.
			get { return _itemFilterGroup ?? (_itemFilterGroup = new ItemFilterGroup(FilterProperties.ItemFilterGroup)); }
		}

		public override bool HasFilters
		{
			get
			{
				// Each term is the inverse of a value that ResetFilters sets. The CustomListIndex
				// values are not considered.
				return
					(ItemFilters != null
					|| IncludeZeroBalance
					|| (AnalyseMode != ItemAnalysePurchasesMode.DollarsBought)
					|| !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
					|| !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
					|| !String.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3));
			}
		}
	}
}
