/*
 * Holds the item-list-detail report's filter settings and turns them into one row predicate.
 * BuildFilters starts from an always-true expression and ANDs one clause for each active setting.
 * The constructor and ResetFilters set the same defaults, and HasFilters reports true when any
 * setting differs from them, so those three must be changed together. The custom-list group is
 * created lazily and shared with the additional-filters window.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	[Serializable()]
	public class ItemsListDetailFilterProperties : ReportFilterProperties<RFItemsListDetailDataModel>, IItemsListDetailFilterProperties
	{
		public ItemsListDetailFilterProperties()
			: base()
		{
			IncludeZeroQuantities = false;
			SellingPriceType = SellPriceType.AsRecorded;
			BuyingPriceType = BuyPriceType.TaxInclusive;
			ItemsFilters = null;
			IncludeItems = IncludeItems.All;
			SupplierFilters = null;
		}

		public override void ResetFilters()
		{
			this.ItemFilterGroup.Reset();

			IncludeZeroQuantities = false;
			SellingPriceType = SellPriceType.AsRecorded;
			BuyingPriceType = BuyPriceType.TaxInclusive;
			ItemsFilters = null;
			IncludeItems = IncludeItems.All;
			SupplierFilters = null;
		}

		/// <summary>
		/// Example: with zero quantities excluded, IncludeItems set to SoldAssets and ItemsFilters
		/// {5, 7}, a row passes only when QuantityOnHand is not zero, IsSold is true and ItemId is
		/// 5 or 7.
		/// </summary>
		protected override Expression<Func<RFItemsListDetailDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFItemsListDetailDataModel, bool>> predict = PredicateBuilder.True<RFItemsListDetailDataModel>();

			if (!IncludeZeroQuantities)
			{
				predict = predict.And(a => a.QuantityOnHand != 0);
			}

			// All adds no clause; each other listed value requires the matching flag on the row.
			if (IncludeItems != IncludeItems.All)
			{
				if (IncludeItems == IncludeItems.PurchasedAssets)
				{
					predict = predict.And(a => a.IsBought);
				}
				else if (IncludeItems == IncludeItems.SoldAssets)
				{
					predict = predict.And(a => a.IsSold);
				}
				else if (IncludeItems == IncludeItems.InventoriedAssets)
				{
					predict = predict.And(a => a.IsInventoried);
				}
			}

			// Null means no item restriction, but a non-null empty collection matches no row at
			// all.
			if (ItemsFilters != null)
			{
				predict = predict.And(a => ItemsFilters.Contains(a.ItemId));
			}

			if (SupplierFilters != null)
			{
				// A row without a supplier is compared as supplier 0, so it passes only if 0 is in
				// SupplierFilters.
				predict = predict.And(a => SupplierFilters.Contains(a.SupplierId.HasValue ? a.SupplierId.Value : 0));
			}

			if (ItemFilterGroup != null)
			{
				// Null and empty descriptions both add no clause; otherwise the item's custom list
				// must equal the text exactly.
				if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
				{
					predict = predict.And(t => t.Item.CustomList1 == ItemFilterGroup.CustomListDesc1);
				}

				if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
				{
					predict = predict.And(t => t.Item.CustomList2 == ItemFilterGroup.CustomListDesc2);
				}

				if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
				{
					predict = predict.And(t => t.Item.CustomList3 == ItemFilterGroup.CustomListDesc3);
				}
			}

			return predict;
		}

		/// <summary>
		/// Each term compares one setting to its constructor default; any difference counts as an
		/// active filter.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				return base.HasFilters ||
					IncludeZeroQuantities ||
					ItemsFilters != null ||
					SellingPriceType != SellPriceType.AsRecorded ||
					BuyingPriceType != BuyPriceType.TaxInclusive ||
					IncludeItems != IncludeItems.All ||
					SupplierFilters != null ||
					!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1) ||
					!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2) ||
					!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3);
			}
		}

		[ReportFilterProperty(ReportFilterType.Normal)]
		public IEnumerable<int> ItemsFilters { get; set; }

		[ReportFilterProperty(ReportFilterType.Normal)]
		public IEnumerable<int> SupplierFilters { get; set; }

		[ReportFilterProperty(ReportFilterType.Normal)]
		public bool IncludeZeroQuantities { get; set; }

		[ReportFilterProperty(ReportFilterType.Normal)]
		public IncludeItems IncludeItems { get; set; }

		[ReportFilterProperty(ReportFilterType.Normal)]
		public SellPriceType SellingPriceType { get; set; }

		[ReportFilterProperty(ReportFilterType.Normal)]
		public BuyPriceType BuyingPriceType { get; set; }

		private ItemsListDetailFilterGroup _itemsListDetailFilterGroup;

		/// <summary>
		/// Explicit interface member returning the same lazily created group as the public
		/// property.
		/// </summary>
		ItemsListDetailFilterGroup IItemsListDetailFilterProperties.ItemFilterGroup
		{
			get { return ItemFilterGroup; }
		}

		[ReportFilterProperty(ReportFilterType.Query)]
		public ItemsListDetailFilterGroup ItemFilterGroup
		{
			get
			{
				if (_itemsListDetailFilterGroup == null)
				{
					_itemsListDetailFilterGroup = new ItemsListDetailFilterGroup();
				}
				return _itemsListDetailFilterGroup;
			}
		}
	}
}
