/*
 * Holds the job-id list that narrows budget history rows to matching JobId values, and builds that
 * condition as an expression on top of an always-true predicate. ResetFilters clears the list.
 * HasFilters also reports a filter whenever the list is non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs
{
    [Serializable]
    public class JobsBudgetHistoryFilterProperties : ReportFilterProperties<RFJobsBudgetHistoryDataModel>
    {
        public override void ResetFilters()
        {
            JobFilter = null;
        }

        protected override Expression<Func<RFJobsBudgetHistoryDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFJobsBudgetHistoryDataModel, bool>> predicate = PredicateBuilder.True<RFJobsBudgetHistoryDataModel>();

            // Only null is checked, so a non-null but empty JobFilter makes the predicate exclude
            // every row.
            if (JobFilter != null)
            {
                predicate = predicate.And(c => JobFilter.Contains(c.JobId));
            }
            return predicate;
        }

        public override bool HasFilters
        {
            get
            {
                // Counts as filtered whenever JobFilter is non-null, even if it is empty, in
                // addition to whatever the base class reports.
                return base.HasFilters || JobFilter != null;
            }
        }

        [ReportFilterPropertyAttribute(ReportFilterType.InList)]
        public IEnumerable<int> JobFilter { get; set; }
    }
}
