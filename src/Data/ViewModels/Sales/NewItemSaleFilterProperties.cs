using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Filter properties of the item sale detail and summary reports. The item selection and the
    /// item custom lists are kept in the report API filter-properties object, which the data
    /// factory reads; the sale filter group adds salespersons to the common sale filters.
    /// </summary>
    [Serializable]
    public class NewItemSaleFilterProperties<DM, TFilterProperties> : BaseSaleFilterProperties<DM, TFilterProperties>, IItemSaleFilterProperties
        where DM : class, IRFSalesBaseDataModel
        where TFilterProperties : RfItemSaleSummaryFilterProperties, new()
    {
        private ItemFilterGroup _itemFilterGroup;
        private ItemSaleFilterGroup<DM> _saleFilterGroup;

        /// <summary>
        /// Clears the item selection and both groups in place, so groups already handed to the
        /// additional filters keep writing into the same objects.
        /// </summary>
        public override void ResetFilters()
        {
            ItemFilters = null;
            ItemFilterGroup.Reset();
            base.ResetFilters();
        }

        /// <summary>
        /// Reads and writes straight through to FilterProperties.ItemFilters. Null means all items.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> ItemFilters
        {
            get { return FilterProperties.ItemFilters; }
            set { FilterProperties.ItemFilters = value; }
        }

        /// <summary>
        /// Wraps FilterProperties.ItemFilterGroup once and keeps the wrapper.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public ItemFilterGroup ItemFilterGroup
        {
            get { return _itemFilterGroup ?? (_itemFilterGroup = new ItemFilterGroup(FilterProperties.ItemFilterGroup)); }
        }

        /// <summary>
        /// Created on first read as an item sale group, which the additional filters cast to.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Additional)]
        public override BaseSaleFilterGroup<DM> SaleFilterGroup
        {
            get { return _saleFilterGroup ?? (_saleFilterGroup = new ItemSaleFilterGroup<DM>()); }
        }

        /// <summary>
        /// An empty item list does not count as a filter; custom lists count only when set.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return IsUsingOriginalCurrency
                    || (ItemFilters != null && ItemFilters.Any())
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3)
                    || SaleFilterGroup.HasFilters;
            }
        }
    }
}
