/*
 * Builds the predicate for the salesperson financial-year comparison report. It starts from an
 * always-true expression and ANDs in a condition for each filter that is set. The zero-balance
 * test looks at the sum of the two yearly totals.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.List;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class SalesPersonAnalyseSalesFYComparisonFilterProperties : AnalyseSalesBaseFilterProperties<RFSalesPersonAnalyseSalesFYComparisonDataModel>
    {
        protected override Expression<Func<RFSalesPersonAnalyseSalesFYComparisonDataModel, bool>> BuildFilters()
        {
            var filters = PredicateBuilder.True<RFSalesPersonAnalyseSalesFYComparisonDataModel>();
            if (!IncludeZeroBalance)
            {
                // Only the sum is tested, so totals of 100 and -100 add up to zero and the row is
                // dropped, while 0 and 50 keep it.
                filters = filters.And(a => a.TotalSales + a.SelectedYearTotalSales != 0);
            }
            if (Identifier != null && Identifier.Length > 0)
            {
                // Each character is required on its own, in any order, rather than as one
                // substring.
                foreach (char alphabet in Identifier.ToCharArray())
                {
                    string myAlphabet = alphabet.ToString();
                    filters = filters.And(a => a.Card.Identifier.Contains(myAlphabet));
                }
            }
            if (CardFilters != null)
            {
                // The rows' Id values are matched against the captured CardFilters collection.
                filters = filters.And(t => CardFilters.Contains(t.Id));
            }
            if (CardFilterGroup != null)
            {

                // Only non-empty descriptions filter. Rows whose Card is null fail any description
                // that is set.
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    filters = filters.And(t => t.Card != null && t.Card.CustomList1 == CardFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    filters = filters.And(t => t.Card != null && t.Card.CustomList2 == CardFilterGroup.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    filters = filters.And(t => t.Card != null && t.Card.CustomList3 == CardFilterGroup.CustomListDesc3);
                }
            }
            if (SaleFilterGroup != null && SaleFilterGroup.CurrencyFilters != null)
            {
                // Rows must have a CurrencyId found in the selected currency filters.
                filters = filters.And(t => SaleFilterGroup.CurrencyFilters.Contains(t.CurrencyId));
            }

            return filters;
        }
    }
}
