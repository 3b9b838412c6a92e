/*
 * Generic filter properties for inventory-value reconciliation reports. ResetFilters has nothing
 * to clear, and BuildFilters returns an always-true predicate, so every row of type DM passes. The
 * base view model reaches this one instance through both its interface-typed and its base-typed
 * filter properties.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.SubFilter;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    [Serializable]
    public class InventoryValueReconciliationFilterProperties<DM> : ReportFilterProperties<DM>, IExceptionsInventoryValueReconciliationReportFilterProperties
        where DM : RFExceptionsInventoryValueReconciliationDataModel
    {
        public override void ResetFilters()
        {
        }
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            return PredicateBuilder.True<DM>();
        }

    }
}
