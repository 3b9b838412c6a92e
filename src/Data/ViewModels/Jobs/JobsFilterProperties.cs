/*
 * Holds the customer, job, zero-balance and completion filters for the jobs report and builds a
 * predicate over RFJobDataModel rows from them. The constructor calls ResetFilters, so a new
 * instance starts with null lists, IncludeZeroBalance false and ExcludeCompletedJob true.
 */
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
    public class JobsFilterProperties : ReportFilterProperties<RFJobDataModel>
    {
        public JobsFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            CustomerFilters = null;
            JobsFilters = null;
            IncludeZeroBalance = false;
            ExcludeCompletedJob = true;
        }

        /// <summary>
        /// Each active filter ANDs one clause onto an always-true starting predicate.
        /// </summary>
        protected override Expression<Func<RFJobDataModel, bool>> BuildFilters()
        {

            var predicate = PredicateBuilder.True<RFJobDataModel>();

            if (JobsFilters != null)
            {
                // A null list adds no clause; an empty list rejects every job.
                predicate = predicate.And(a => JobsFilters.Contains(a.Id));
            }

            if (CustomerFilters != null)
            {
                // Matches on the job's linked customer card id.
                predicate = predicate.And(a => CustomerFilters.Contains(a.LinkedCustomerCardId));
            }

            if (!IncludeZeroBalance)
            {
                // Drops jobs whose net profit or loss is exactly zero.
                predicate = predicate.And(a => a.NetProfitLoss != 0);
            }

            if (!ExcludeCompletedJob)
            {
                // If PercentCompleted carries a fraction, the int cast truncates it, so 99.9
                // becomes 99 and passes this clause.
                predicate = predicate.And(a => (int)a.PercentCompleted != 100);
            }
            return predicate;
        }


        [ReportFilterProperty(ReportFilterType.Main)]
        public bool IncludeZeroBalance { get; set; }

        [ReportFilterProperty(ReportFilterType.Main)]
        public bool ExcludeCompletedJob { get; set; }

        [ReportFilterProperty(ReportFilterType.Main)]
        public IEnumerable<int> CustomerFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Main)]
        public IEnumerable<int> JobsFilters { get; set; }

        /// <summary>
        /// Any setting that differs from the ResetFilters defaults makes this true.
        /// </summary>
        public override bool HasFilters => base.HasFilters || CustomerFilters != null || JobsFilters != null || IncludeZeroBalance || !ExcludeCompletedJob;
    }
}
