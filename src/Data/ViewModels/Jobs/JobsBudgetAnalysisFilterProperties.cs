/*
 * Holds the filter state for the job budget analysis: the consolidated flag, the selected jobs,
 * and an account level cut-off that defaults to 4.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    [Serializable]
    public class JobsBudgetAnalysisFilterProperties : ReportFilterProperties<RFJobBudgetAnalysisDataModel>
    {
        public JobsBudgetAnalysisFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            JobsFilters = null;
            LevelFilter = 4;
            IsConsolidated = false;
        }

        /// <summary>
        /// A row passes if its account is at exactly LevelFilter, header or not, or is a non-header
        /// account at a lower level. With LevelFilter 4, a level 4 header passes and a level 2
        /// non-header passes, while a level 2 header and any level 5 account are dropped.
        /// </summary>
        protected override Expression<Func<RFJobBudgetAnalysisDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.Or<RFJobBudgetAnalysisDataModel>(
                PredicateBuilder.True<RFJobBudgetAnalysisDataModel>().And(
                    a => a.Account.Level == LevelFilter),
                a => !a.Account.IsHeader && a.Account.Level < LevelFilter);
        }



        public override bool HasFilters
        {
            get
            {
                // True when any value differs from the ResetFilters defaults; a non-null
                // JobsFilters counts even when it is empty.
                return LevelFilter != 4 || JobsFilters != null || IsConsolidated;
            }
        }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public bool IsConsolidated { get; set; }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public int LevelFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> JobsFilters { get; set; }
    }
}
