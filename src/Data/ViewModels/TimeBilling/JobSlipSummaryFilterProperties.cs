/*
 * Supplies job slip summary filter properties whose predicate accepts every activity log model,
 * overriding the base filter so no row is excluded at this level.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    [Serializable]
    public class JobSlipSummaryFilterProperties : JobSlipFilterProperties
    {
        protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.True<RFActivityLogBaseDataModel>();
        }
    }
}
