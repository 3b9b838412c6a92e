/*
 * Holds the job and reimburse-status filters for the reimbursable expenses report and builds a row
 * predicate from them.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    [Serializable]
    public class JobReimbursableExpensesFilterProperties : ReportFilterProperties<RFJobReimbursableExpensesDataModel>
    {
        public JobReimbursableExpensesFilterProperties()
        {
            ReimburseStatusFilter = ReimburseStatus.ALL;
            JobsFilters = null;
        }

        /// <summary>
        /// Restores the same defaults as the constructor.
        /// </summary>
        public override void ResetFilters()
        {
            ReimburseStatusFilter = ReimburseStatus.ALL;
            JobsFilters = null;
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs on one clause per set filter.
        /// </summary>
        protected override Expression<Func<RFJobReimbursableExpensesDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFJobReimbursableExpensesDataModel>();
            if (JobsFilters != null)
            {
                // Rows without a job id are tested as -1; an empty list rejects every row, while
                // null adds no job clause at all.
                predicate = predicate.And(a => JobsFilters.Contains(a.JobID ?? -1));
            }
            predicate = predicate.And(a => a.IsReimburse == (ReimburseStatusFilter == ReimburseStatus.REIMBURSED));
            return predicate;
        }

        [ReportFilterProperty(ReportFilterType.Main)]
        public IEnumerable<int> JobsFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Main)]
        public ReimburseStatus ReimburseStatusFilter { get; set; }

        /// <summary>
        /// True as soon as the status is anything other than ALL or a job list is set, even an
        /// empty one.
        /// </summary>
        public override bool HasFilters => ReimburseStatusFilter != ReimburseStatus.ALL || JobsFilters != null;
    }
}
