/*
 * Holds the price list summary report's filter values and builds the row predicate from them. By
 * default, rows with a zero in any of the three current price columns are dropped. A list of item
 * ids and the three custom-list descriptions of a lazily created filter group narrow the rows
 * further. HasFilters compares each value with its default, and ResetFilters restores the same
 * defaults the constructor sets, clearing the group in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Filter provider for item price list.
    /// </summary>
    [Serializable]
    public class PriceListSummaryFilterProperties : ReportFilterProperties<RFPriceListSummaryDataModel>, IPriceListSummaryFilterProperties
    {
        #region fields
        /// <summary>
        /// Backing field for ItemFilterGroup; it stays null until the property is first read, and
        /// the same group is returned after that.
        /// </summary>
        private PriceListSummaryFilterGroup _priceListSummaryFilterGroup;
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PriceListSummaryFilterProperties()
            : base()
        {
            // HasFilters treats these defaults as no filter, and ResetFilters writes the same
            // three values back.
            this.IncludeZeroBalance = false;
            this.SellingPriceType = SellPriceType.Standard;
            this.ItemsFilters = null;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Resets to original filters.
        /// </summary>
        public override void ResetFilters()
        {
            // Reading ItemFilterGroup here creates the group if needed, so Reset always has an
            // object to empty.
            this.ItemFilterGroup.Reset();
            this.IncludeZeroBalance = false;
            this.SellingPriceType = SellPriceType.Standard;
            this.ItemsFilters = null;
        }
        /// <summary>
        /// Builds the filters.
        /// </summary>
        /// <returns></returns>
        protected override Expression<Func<RFPriceListSummaryDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFPriceListSummaryDataModel, bool>> predicate = PredicateBuilder.True<RFPriceListSummaryDataModel>();
            // When zero balances are excluded, a row must have all three prices non-zero. For
            // example, recorded 12.50, tax inclusive 0 and tax exclusive 10 gives false, so the
            // row is dropped; setting IncludeZeroBalance keeps it.
            if (!IncludeZeroBalance)
            {
                predicate = predicate.And(a => a.CurrentPriceAsRecorded != 0 && a.CurrentPriceTaxInclusive != 0 && a.CurrentPriceTaxExclusive != 0);
            }
            // Null means all items. A non-null empty list keeps no rows, because Contains fails
            // for every ItemId.
            if (this.ItemsFilters != null)
                predicate = predicate.And(a => this.ItemsFilters.Contains(a.ItemId));
            // The getter never returns null, so this block always runs. Each non-empty description
            // adds an exact equality clause on the matching CustomList column, and the captured
            // this means the description is read when the predicate is evaluated.
            if (this.ItemFilterGroup != null)
            { // Make use of the inbuiltitem filter.
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc1))
                {
                    predicate = predicate.And(t => t.CustomList1 == this.ItemFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(t => t.CustomList2 == this.ItemFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(t => t.CustomList3 == this.ItemFilterGroup.CustomListDesc3);
                }
            }
            return predicate;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Indicates that there are additional filters are applied to the report.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // True when the base class reports filters or when any value differs from its
                // constructor default. Examples are SellingPriceType other than Standard,
                // IncludeZeroBalance set, or a non-null ItemsFilters even if it is empty.
                return (base.HasFilters
                    || this.IncludeZeroBalance
                    || this.ItemsFilters != null
                    || this.SellingPriceType != SellPriceType.Standard
                    || !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc3));
            }
        }
        #endregion

        #region Mandatory filters for this report.
        /// <summary>
        /// Gets or sets the item filters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> ItemsFilters { get; set; }
        /// <summary>
        /// Optionall filter to include zero balance items.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IncludeZeroBalance { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [selling price type standard].
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public SellPriceType SellingPriceType { get; set; }
        #endregion
        #region Entity Group Filters

        /// <summary>
        /// Gets or sets the item filter group.
        /// </summary>
        /// <value>The item filter group.</value>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public PriceListSummaryFilterGroup ItemFilterGroup
        {
            get
            {
                // Lazy creation means callers never see null. With no setter, the only way to
                // clear the group's state is to reset this instance.
                if (this._priceListSummaryFilterGroup == null)
                {
                    this._priceListSummaryFilterGroup = new PriceListSummaryFilterGroup();
                }

                return this._priceListSummaryFilterGroup;
            }
        }
        #endregion
    }
}
