/*
 * Defines a serializable set of filters for activity sales report rows. BuildFilters starts from
 * an always-true predicate and adds conditions: rows with zero TotalSales are dropped unless
 * IncludeZeroBalance is set, and rows are limited to the listed Ids when ActivityFilters is set.
 * ResetFilters and HasFilters agree on one rule: a null ActivityFilters with IncludeZeroBalance
 * false means no filtering.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.Utilities.Linq;
    using System;

    [Serializable]
    public class ActivityAnalyseSalesBaseFilterProperties<DM> : ReportFilterProperties<DM>, IActivityAnalyseSalesBaseFilterProperties where DM : RFActivityAnalyseSalesBaseDataModel
    {
        public override void ResetFilters()
        {
            ActivityFilters = null;
            IncludeZeroBalance = false;
        }

        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<DM>();
            
            if (!IncludeZeroBalance)
            {
                predicate = predicate.And(a => a.TotalSales != 0);
            }

            if (ActivityFilters != null)
            {
                // The lambda refers to the property, not a copy, so the Id list in use is the one
                // set when the predicate is evaluated.
                predicate = predicate.And(t => ActivityFilters.Contains(t.Id));
            }

            return predicate;
        }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> ActivityFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IncludeZeroBalance { get; set; }

        public override bool HasFilters
        {
            get
            {
                // A non-null but empty ActivityFilters still counts as a filter, and in
                // BuildFilters it matches no row.
                return (this.ActivityFilters != null)
                    || this.IncludeZeroBalance;
            }
        }
    }
}
