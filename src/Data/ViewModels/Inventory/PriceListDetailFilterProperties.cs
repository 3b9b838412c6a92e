/*
 * Holds the price list detail report's filters and turns them into one row predicate. The
 * constructor and ResetFilters set the same defaults: zero prices excluded, no item list, the
 * Standard price level and empty custom list descriptions. BuildFilters starts from an always-true
 * expression and adds a condition for each filter that is set. HasFilters returns true whenever
 * any value differs from those defaults or the base reports filters.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class PriceListDetailFilterProperties : ReportFilterProperties<RFPriceListDetailDataModel>, IPriceListDetailFilterProperties
    {

        #region Members

        private PriceListDetailFilterGroup _priceListDetailFilterGroup;

        #endregion

        #region Constructor

        /// <summary>
        /// These defaults match the values ResetFilters sets, so a new instance and a reset one are
        /// in the same state.
        /// </summary>
        public PriceListDetailFilterProperties()
        {
            IncludeZeroBalance = false;
            ItemsFilters = null;
            PriceLevel = PriceLevel.Standard;
        }

        #endregion

        #region AbstractReportFilterProperties

        public override void ResetFilters()
        {
            // Clears the three custom list descriptions before setting the scalar filters back to
            // their defaults.
            ItemFilterGroup.Reset();
            IncludeZeroBalance = false;
            ItemsFilters = null;
            PriceLevel = PriceLevel.Standard;
        }

        protected override Expression<Func<RFPriceListDetailDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFPriceListDetailDataModel, bool>> filterExpression = PredicateBuilder.True<RFPriceListDetailDataModel>();

            // While IncludeZeroBalance is false, rows with a CurrentPrice of exactly 0 are left
            // out.
            if (!IncludeZeroBalance)
            {
                filterExpression = filterExpression.And(a => a.CurrentPrice != 0);
            }

            if (ItemsFilters != null)
            {
                // The lambda reads ItemsFilters through this instance when the expression is
                // evaluated; an empty non-null list matches no row.
                filterExpression = filterExpression.And(a => ItemsFilters.Contains(a.ItemId));
            }

            if (ItemFilterGroup != null)
            {
                // Each non-empty description must equal the item's matching custom list value:
                // with IncludeZeroBalance false, ItemsFilters {3, 7} and CustomListDesc2 "X", a
                // row passes only if its price is non-zero, its ItemId is 3 or 7 and its
                // Item.CustomList2 is "X".
                if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1))
                {
                    filterExpression = filterExpression.And(t => t.Item.CustomList1 == ItemFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2))
                {
                    filterExpression = filterExpression.And(t => t.Item.CustomList2 == ItemFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3))
                {
                    filterExpression = filterExpression.And(t => t.Item.CustomList3 == ItemFilterGroup.CustomListDesc3);
                }
            }
            return filterExpression;
        }
        #endregion

        #region Properties Override

        public override bool HasFilters
        {
            get
            {
                // Turning IncludeZeroBalance on counts as a filter because false is the default,
                // and any PriceLevel other than Standard counts as well, even though PriceLevel
                // adds no condition in BuildFilters.
                return base.HasFilters || IncludeZeroBalance || ItemsFilters != null || PriceLevel != PriceLevel.Standard || (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)) || (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)) || (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3));
            }
        }
        #endregion

        #region PriceListDetail Filters Properties
        /// <summary>
        ///The list of Items which are used to filter by  
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> ItemsFilters { get; set; }

        ///<summary>
        /// Tells if the filter should include zero balance
        ///</summary>
        [ReportFilterProperty(ReportFilterType.Filter)]
        public bool IncludeZeroBalance { get; set; }

        ///<summary>
        /// The price level the filter applies to
        ///</summary>
        [ReportFilterProperty(ReportFilterType.Filter)]
        public PriceLevel PriceLevel { get; set; }
        #endregion


        #region Interface Implimentations: IPriceListDetailFilterProperties

        ///<summary>
        /// Item FilterGroup Object of the Reports Filter Properties
        ///</summary>
        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public PriceListDetailFilterGroup ItemFilterGroup => _priceListDetailFilterGroup ?? (_priceListDetailFilterGroup = new PriceListDetailFilterGroup());
        #endregion
    }
}
