/*
 * Item sales filter settings that keep their values in a TFilterProperties instance, exposed by
 * the base class as FilterProperties, so the public properties pass straight through to it.
 * BuildFilters here adds no conditions and leaves every row in. HasFilters reports whether any
 * item, zero-balance or custom-list setting differs from the state ResetFilters leaves.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class NewItemAnalyseSalesBaseFilterProperties<TDataModel, TFilterProperties> :
        ReportFilterProperties<TDataModel, TFilterProperties>, IItemAnalyseSalesBaseFilterProperties, IReportFilterProperties
        where TDataModel : RFItemAnalyseSalesBaseDataModel
        where TFilterProperties : RfItemAnalyseSalesBaseFilterProperties, new()
    {
        #region Constructors
        /// <summary>
        /// Wraps FilterProperties.ItemFilterGroup; it is created on the first use of
        /// ItemFilterGroup and reused afterwards.
        /// </summary>
        ItemFilterGroup _itemFilterGroup;
        #endregion // NOTE: ALL LOGIC RELATED TO FILTERS SHOULD BE ADDED ONLY IN REPORT FILTER PROPERTIES.

        /// <summary>
        /// Resets Filters.
        /// </summary>
        public override void ResetFilters()
        {
            // Reading ItemFilterGroup below creates the wrapper if it has not been used yet,
            // before Reset is called on it.
            this.ItemFilters = null;
            this.IncludeZeroBalance = false;
            this.ItemFilterGroup.Reset();
        }
        #region Filters

        protected override System.Linq.Expressions.Expression<Func<TDataModel, bool>> BuildFilters()
        {
            // Always true, so no row is excluded at this level.
            return VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.True<TDataModel>();
        }
        #endregion
        /// <summary>
        /// Stored in FilterProperties, so the value lives in that object rather than in this
        /// wrapper.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Standard)]
        public IEnumerable<int> ItemFilters
        {
            get
            {
                return FilterProperties.ItemFilters;
            }
            set
            {
                FilterProperties.ItemFilters = value;
            }
        }
        [ReportFilterProperty(ReportFilterType.Standard)]
        public bool IncludeZeroBalance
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
        [ReportFilterProperty(ReportFilterType.NoUI)]
        public ItemFilterGroup ItemFilterGroup
        {
            get
            {
                return _itemFilterGroup ?? (_itemFilterGroup = new ItemFilterGroup(FilterProperties.ItemFilterGroup));
            }
        }

        /// <summary>
        /// IncludeZeroBalance counts as a filter only when true, matching the false value set by
        /// ResetFilters. An empty but non-null ItemFilters also counts as a filter.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return (
                    this.ItemFilters != null ||
                    this.IncludeZeroBalance == true ||
                    !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc1) ||
                    !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc2) ||
                    !string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc3));
            }
        }
    }
}
