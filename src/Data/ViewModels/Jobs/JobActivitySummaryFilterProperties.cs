/*
 * Holds the whole filter state of the job activity summary: primary options for period-13 display,
 * balance sheet accounts, source journal, jobs and accounts, plus the secondary
 * JobActivitySummaryFilterGroup. The constructor applies ResetFilters, so a new instance starts at
 * the defaults that HasFilters compares against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    [Serializable]
    public class JobActivitySummaryFilterProperties : ReportFilterProperties<RFJobActivitySummaryDataModel>
    {
        /// <summary>
        /// Created on first read of JobActivitySummaryFilterGroup and never replaced; ResetFilters
        /// clears it in place.
        /// </summary>
        private JobActivitySummaryFilterGroup _jobActivitySummaryFilterGroup;

        public JobActivitySummaryFilterProperties()
        {
            ResetFilters();
        }

        /// <summary>
        /// These defaults must stay in step with HasFilters, which treats any other value as an
        /// active filter; the group is reset in place and created first if needed.
        /// </summary>
        public override void ResetFilters()
        {
            IncludeBalanceSheetAccounts = false;
            JobsFilters = null;
            AccountFilters = null;
            DisplayTransaction = Period13Options.ShowIn13thPeriodOnly;
            SourceJournal = SourceJournalTypes.All;
            JobActivitySummaryFilterGroup.Reset();
        }

        protected override Expression<Func<RFJobActivitySummaryDataModel, bool>> BuildFilters()
        {
            // do not build the filters as the search cannot be done directly on the report data anyway
            return PredicateBuilder.True<RFJobActivitySummaryDataModel>();
        }

        /// <summary>
        /// JobsFilters and AccountFilters count as soon as they are non-null, even when empty,
        /// unlike the lists inside the group, which must hold at least one ID.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return
                    DisplayTransaction != Period13Options.ShowIn13thPeriodOnly ||
                    IncludeBalanceSheetAccounts ||
                    SourceJournal != SourceJournalTypes.All ||
                    JobsFilters != null ||
                    AccountFilters != null ||
                    JobActivitySummaryFilterGroup.HasFilters;
            }
        }

        #region Primary Filters from RibbonView
        [ReportFilterProperty(ReportFilterType.Primary,"Source")]
        public SourceJournalTypes SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public Period13Options DisplayTransaction { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public Boolean IncludeBalanceSheetAccounts { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> JobsFilters { get; set; }
        #endregion

        #region Filters from Additional Filters View
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> AccountFilters { get; set; }

        /// <summary>
        /// Getter only, so callers change the group's properties rather than swapping the group.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public JobActivitySummaryFilterGroup JobActivitySummaryFilterGroup
        {
            get { return _jobActivitySummaryFilterGroup ?? (_jobActivitySummaryFilterGroup = new JobActivitySummaryFilterGroup()); }
        }
        #endregion

    }
}
