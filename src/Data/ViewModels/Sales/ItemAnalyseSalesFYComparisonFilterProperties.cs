/*
 * Builds the row filter for the item sales financial-year comparison report as one LINQ
 * expression. It starts from PredicateBuilder.True and ANDs on one condition for each active
 * setting: zero balance, item ids and up to three item-summary custom lists. The lambdas capture
 * this, so the setting values are read when the expression is evaluated, not when it is built.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using System.Linq;
using VALNEVIK.Huxley.Utilities.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [System.Serializable]
    public class ItemAnalyseSalesFYComparisonFilterProperties :
               ItemAnalyseSalesBaseFilterProperties<RFItemAnalyseSalesFYComparisonDataModel>
    {
        /// <summary>
        /// Settings that are null or empty add nothing, so with every setting off the returned
        /// predicate is just the starting one.
        /// </summary>
        protected override Expression<System.Func<RFItemAnalyseSalesFYComparisonDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFItemAnalyseSalesFYComparisonDataModel>();            
            if (!IncludeZeroBalance)
            {
                // The test is on the sum, so an item with 100 in one period and -100 in the other
                // sums to zero and is dropped when zero balances are excluded.
                predicate = predicate.And(a => a.TotalSales + a.SelectedYearTotalSales != decimal.Zero);
            }
            if (this.ItemFilters != null)
            {
                // Null means no item restriction, but an empty non-null collection matches no row,
                // because Contains is false for every id.
                predicate = predicate.And(t => this.ItemFilters.Contains(t.Id));
            }
            if (this.ItemFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc1))
                {
                    // Rows with no ItemSummary fail each custom-list condition that is set, so
                    // setting any description drops them.
                    predicate = predicate.And(t => t.ItemSummary != null && t.ItemSummary.CustomList1 == this.ItemFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc2))
                {
                    predicate = predicate.And(t => t.ItemSummary != null && t.ItemSummary.CustomList2 == this.ItemFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(this.ItemFilterGroup.CustomListDesc3))
                {
                    predicate = predicate.And(t => t.ItemSummary != null && t.ItemSummary.CustomList3 == this.ItemFilterGroup.CustomListDesc3);
                }
            }
            return predicate;
        }
    }
}
