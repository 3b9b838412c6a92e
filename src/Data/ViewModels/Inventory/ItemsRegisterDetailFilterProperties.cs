/*
 * Exposes the items register detail filters as report filter properties backed by a shared
 * RfItemRegisterDetailsFilterProperties object from the base class. ItemsFilters reads and writes
 * FilterProperties.ItemFilters directly, and ItemFilterGroup wraps
 * FilterProperties.ItemFilterGroup, so both edit the same object the view model passes to the data
 * factory. BuildFilters returns an always-true predicate, so no row is removed by this expression.
 * HasFilters reports whether the base has filters or any custom list description is non-empty.
 */
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class ItemsRegisterDetailFilterProperties : ReportFilterProperties<RFItemsRegisterDetailDataModel, RfItemRegisterDetailsFilterProperties>, IItemsRegisterDetailFilterProperties
    {

        #region Members

        /// <summary>
        /// Cached wrapper, created on the first read of ItemFilterGroup.
        /// </summary>
        private ItemsRegisterDetailFilterGroup _itemRegisterDetailFilterGroup;

        #endregion

        #region AbstractReportFilterProperties

        public override void ResetFilters()
        {
             // Resets the custom list group and clears the item selection held in the shared
             // FilterProperties.
             ItemFilterGroup.Reset();
             ItemsFilters = null;
        }

        protected override Expression<Func<RFItemsRegisterDetailDataModel, bool>> BuildFilters()
        {
           // Always true: this expression passes every row it is applied to.
           return PredicateBuilder.True<RFItemsRegisterDetailDataModel>();
        }
        #endregion

        #region Properties Override

        public override bool HasFilters
        {
            get
            {
                // Null and empty descriptions both count as unset.
                return base.HasFilters || (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)) || (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)) || (!string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3)) ;
            }
        }
        #endregion

        #region ItemRegisterDetail Filters Properties
        /// <summary>
        ///The list of Items which are used to filter by  
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Filter)]
        public IEnumerable<int> ItemsFilters { get => FilterProperties.ItemFilters; set => FilterProperties.ItemFilters = value; }

        ///<summary>
        /// Item FilterGroup Object of the Reports Filter Properties
        ///</summary>
        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public ItemsRegisterDetailFilterGroup ItemFilterGroup => _itemRegisterDetailFilterGroup ?? (_itemRegisterDetailFilterGroup = new ItemsRegisterDetailFilterGroup(FilterProperties.ItemFilterGroup));
        #endregion
    }
}
