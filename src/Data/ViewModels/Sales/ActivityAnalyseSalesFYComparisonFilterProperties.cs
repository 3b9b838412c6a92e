/*
 * Filters the fiscal-year comparison rows by the same two settings as the base filter properties.
 * The only change is the zero-balance test, which uses the sum of this year's and the selected
 * year's sales instead of TotalSales alone.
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
    public class ActivityAnalyseSalesFYComparisonFilterProperties : ActivityAnalyseSalesBaseFilterProperties<RFActivityAnalyseSalesFYComparisonDataModel>
    {
        protected override Expression<Func<RFActivityAnalyseSalesFYComparisonDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFActivityAnalyseSalesFYComparisonDataModel>();
            
            if (!IncludeZeroBalance)
            {
                // The test is on the sum, so values that cancel out count as zero: TotalSales 100
                // with SelectedYearTotalSales -100 gives 0 and the row is dropped.
                predicate = predicate.And(a => a.TotalSales + a.SelectedYearTotalSales != 0);
            }

            if (ActivityFilters != null)
            {
                predicate = predicate.And(t => ActivityFilters.Contains(t.Id));
            }

            return predicate;
        }
    }
}
