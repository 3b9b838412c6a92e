/*
 * Filters the single-period activity sales rows by the base settings. It replaces the zero-balance
 * test with one that also counts billed units, so a row with sales but no units, or units but no
 * sales, is kept.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.Utilities.Linq;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class ActivityAnalyseSalesFilterProperties : ActivityAnalyseSalesBaseFilterProperties<RFActivityAnalyseSalesDataModel>
    {
        protected override Expression<Func<RFActivityAnalyseSalesDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFActivityAnalyseSalesDataModel>();

            if (!IncludeZeroBalance)
            {
                // TotalSales 0 with UnitsBillded 3 sums to 3 and the row is kept, while 0 and 0
                // drop it.
                predicate = predicate.And(a => a.TotalSales + a.UnitsBillded != 0);
            }

            if (ActivityFilters != null)
            {
                predicate = predicate.And(t => ActivityFilters.Contains(t.Id));
            }

            return predicate;
        }
    }
}
