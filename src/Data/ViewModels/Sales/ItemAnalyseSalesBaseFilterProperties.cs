using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Shared filter state of the analyse sales reports by item: the selected items, the
    /// zero-balance switch and the item custom lists. Derived classes build the predicate.
    /// </summary>
    [Serializable]
    public class ItemAnalyseSalesBaseFilterProperties<DM> : ReportFilterProperties<DM>, IItemAnalyseSalesBaseFilterProperties
        where DM : RFItemAnalyseSalesBaseDataModel
    {
        private ItemFilterGroup _itemFilterGroup;

        public override void ResetFilters()
        {
            ItemFilters = null;
            IncludeZeroBalance = false;
            // Cleared in place, so a group already handed to the additional filters stays valid.
            ItemFilterGroup.Reset();
        }

        /// <summary>
        /// Lets every row through; derived classes supply the real filtering.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            return PredicateBuilder.True<DM>();
        }

        [ReportFilterProperty(ReportFilterType.Standard)]
        public IEnumerable<int> ItemFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Standard)]
        public bool IncludeZeroBalance { get; set; }

        [ReportFilterProperty(ReportFilterType.NoUI)]
        public ItemFilterGroup ItemFilterGroup
        {
            get { return _itemFilterGroup ?? (_itemFilterGroup = new ItemFilterGroup()); }
        }

        public override bool HasFilters
        {
            get
            {
                // An empty but non-null item list still counts as a filter.
                return ItemFilters != null
                    || IncludeZeroBalance
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc1)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc2)
                    || !string.IsNullOrEmpty(ItemFilterGroup.CustomListDesc3);
            }
        }
    }

    /// <summary>
    /// The same filter state kept in a serializable report API filter-properties object, which the
    /// data factory reads; all of it comes from NewItemAnalyseSalesBaseFilterProperties.
    /// </summary>
    [Serializable]
    public class ItemAnalyseSalesBaseFilterProperties<DM, TFilterProperties> : NewItemAnalyseSalesBaseFilterProperties<DM, TFilterProperties>
        where DM : RFItemAnalyseSalesBaseDataModel
        where TFilterProperties : RfItemAnalyseSalesBaseFilterProperties, new()
    {
    }
}
