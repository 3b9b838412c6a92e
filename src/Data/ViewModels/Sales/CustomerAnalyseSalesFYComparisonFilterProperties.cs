/*
 * Builds the row predicate for the customer financial-year comparison report by starting from an
 * always-true expression and ANDing one clause per active filter setting. Settings left null or
 * empty add no clause, so a provider with nothing set keeps every row.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	[Serializable]
	public class CustomerAnalyseSalesFYComparisonFilterProperties :
		AnalyseSalesBaseFilterProperties<RFCustomerAnalyseSalesFYComparisonDataModel>
	{
        #region Methods
        protected override Expression<Func<RFCustomerAnalyseSalesFYComparisonDataModel, bool>> BuildFilters()
        {
            // Starting from true lets every clause be ANDed the same way; if no clause is added,
            // every row passes.
            var filter = PredicateBuilder.True<RFCustomerAnalyseSalesFYComparisonDataModel>();
            if (!this.IncludeZeroBalance)
            {
                // Uses the sum of both years, so a row whose two totals cancel out, such as 100
                // and -100, is dropped as well as one where both are zero.
                filter = filter.And(a => ((a.TotalSales + a.SelectedYearTotalSales) != 0));
            }

            if (Identifier != null && Identifier.Length > 0)
            {
                // Each character becomes a separate clause. The card identifier must contain every
                // character, anywhere and in any order, so "AB" also matches "BXA".
                foreach (var myAlphabet in Identifier.ToCharArray())
                {
                    var identifier = myAlphabet.ToString();
                    filter = filter.And(a => a.Card.Identifier.Contains(identifier));
                }
            }

            if (this.CardFilters != null)
            {
                // The lambda captures this, so CardFilters is read when the expression is
                // evaluated rather than when it is built, and compared with the row Id.
                filter = filter.And(t => this.CardFilters.Contains(t.Id));
            }

            if (this.CardFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1))
                {
                    filter = filter.And(t => t.Card != null && t.Card.CustomList1 == this.CardFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2))
                {
                    filter = filter.And(t => t.Card != null && t.Card.CustomList2 == this.CardFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3))
                {
                    filter = filter.And(t => t.Card != null && t.Card.CustomList3 == this.CardFilterGroup.CustomListDesc3);
                }
            }

            if (this.SaleFilterGroup != null)
            {
                if (this.SaleFilterGroup.CurrencyFilters != null)
                {
                    // Only rows whose CurrencyId is in the list pass; an empty but non-null list
                    // excludes every row.
                    filter = filter.And(t => this.SaleFilterGroup.CurrencyFilters.Contains(t.CurrencyId));
                }
            }

            return filter;
        }
        #endregion

    }
}
