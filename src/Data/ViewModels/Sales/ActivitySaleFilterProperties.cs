/*
 * Filter state for activity sale reports: a list of activity ids on the properties object and a
 * list of sales person ids on its sale filter group. BuildFilters turns both into conditions added
 * to the base filter expression. The group is created lazily on first access of SaleFilterGroup
 * and kept in a field that BuildFilters reads directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Xml.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class ActivitySaleFilterGroup<DM> : BaseSaleFilterGroup<DM> where DM : class, IRFSalesBaseDataModel
    {
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public IEnumerable<int> SalesPersonFilters { get; set; }

        public override void Reset()
        {
            base.Reset();
            SalesPersonFilters = null;
        }

        public override bool HasFilters
        {
            get
            {
                // Any non-null sales person list, even an empty one, counts as an active filter.
                return base.HasFilters || this.SalesPersonFilters != null;
            }
        }
    }

    [Serializable]
    public class ActivitySaleFilterProperties<DM> : BaseSaleFilterProperties<DM>, IActivitySaleFilterProperties where DM : RFActivitySaleSummaryDataModel
    {
        public override void ResetFilters()
        {
            // Clears the activity selection and the whole sale filter group, including sales
            // persons; reading SaleFilterGroup creates the group if it did not yet exist.
            ActivityFilters = null;
            this.SaleFilterGroup.Reset();
        }

        private ActivitySaleFilterGroup<DM> _saleFilterGroup;

        [ReportFilterProperty(ReportFilterType.MultipleSelection)]
        public IEnumerable<int> ActivityFilters { get; set; }

        /// <summary>
        ///    Gets the <see cref="ActivitySaleFilterGroup{DM}"/> object that defines the Sale filters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.UserDefined)]
        public override BaseSaleFilterGroup<DM> SaleFilterGroup
        {
            get { return this._saleFilterGroup ?? (_saleFilterGroup = new ActivitySaleFilterGroup<DM>()); }
        }

        public override bool HasFilters
        {
            get
            {
                // An empty activity list does not count as a filter here.
                return (ActivityFilters != null && ActivityFilters.Count() > 0)
                       || this.SaleFilterGroup.HasFilters;
            }
        }

        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var baseExpressions = base.BuildFilters();

            if (this.ActivityFilters != null)
            {
                // Rows without an ActivityId never pass, and a non-null but empty list matches no
                // row, since Contains is then always false.
                baseExpressions = baseExpressions.And(obj => obj.ActivityId.HasValue && this.ActivityFilters.Contains(obj.ActivityId.Value));
            }

            // Reading the field rather than the property means no condition is added when the
            // group was never created; rows without a SalePersonId are excluded.
            if (_saleFilterGroup != null && _saleFilterGroup.SalesPersonFilters != null)
            {
                baseExpressions = baseExpressions.And(t => t.SalePersonId.HasValue && this._saleFilterGroup.SalesPersonFilters.Contains(t.SalePersonId.Value));
            }

            return baseExpressions;
        }
    }
}
