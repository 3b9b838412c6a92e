/*
 * Holds the 13th-period option, job selection and consolidation flag for the job profit and loss
 * report. Its predicate accepts every row, so these values take effect only when the view model
 * copies them into report parameters for the fetch.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{


    [Serializable]
    public class JobsProfitAndLossFilterProperties : ReportFilterProperties<RFJobProfitAndLossDataModel>
    {
        public JobsProfitAndLossFilterProperties()
        {
            ResetFilters();
        }

        /// <summary>
        /// Sealed because the constructor calls it, so a subclass cannot change what runs during
        /// construction.
        /// </summary>
        public sealed override void ResetFilters()
        {
            DisplayTransaction = Period13Options.Years;
            JobsFilters = null;
            IsConsolidated = false;
        }

        /// <summary>
        /// False right after ResetFilters; any change from those defaults makes it true.
        /// </summary>
        public override bool HasFilters => DisplayTransaction != Period13Options.Years ||
                                           JobsFilters != null || 
                                           IsConsolidated;

        /// <summary>
        /// No client-side filtering: every row passes.
        /// </summary>
        protected override Expression<Func<RFJobProfitAndLossDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.True<RFJobProfitAndLossDataModel>();
        }

        [ReportFilterProperty(ReportFilterType.Main)]
        public Period13Options DisplayTransaction { get; set; }


        [ReportFilterProperty(ReportFilterType.Main)]
        public bool IsConsolidated { get; set; }

        [ReportFilterProperty(ReportFilterType.Main)]
        public IEnumerable<int> JobsFilters { get; set; }
    }
}
