/*
 * Builds the predicate that decides which customer multi-period rows a report shows. It starts
 * from an always-true expression and adds one AND condition for each filter that is set, so unset
 * filters narrow nothing. The zero-balance check reads StartPeriod and EndPeriod from the owning
 * view model to choose which entries of Periods to test.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.List;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFSalesPerson;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities.Linq;
using System;
using System.Linq;
using System.Linq.Expressions;
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Customer Analyse Sales Multi Period filter provider to filter data
    /// </summary>
    [Serializable]
    public class CustomerAnalyseSalesMultiPeriodFilterProperties : AnalyseSalesBaseFilterProperties<RFCustomerAnalyseSalesMultiPeriodDataModel>
    {
        /// <summary>
        /// Left out when this provider is serialized.
        /// </summary>
        [NonSerialized]
        CustomerAnalyseSalesMultiPeriodDataViewModel DataViewModel;
        public CustomerAnalyseSalesMultiPeriodFilterProperties(CustomerAnalyseSalesMultiPeriodDataViewModel dataViewModel)
        {
            DataViewModel = dataViewModel;
        }
        protected override Expression<Func<RFCustomerAnalyseSalesMultiPeriodDataModel, bool>> BuildFilters()
        {
            var filters = PredicateBuilder.True<RFCustomerAnalyseSalesMultiPeriodDataModel>();
            if (!IncludeZeroBalance)
            {
                // Example: StartPeriod 3 and EndPeriod 5 give skip 2 and take 3, which tests
                // Periods entries 2 to 4. A row is kept if any of those values is non-zero. If
                // EndPeriod is below StartPeriod, take is zero or less, Any finds nothing, and
                // every row is excluded.
                var skipCount = DataViewModel.StartPeriod - 1;
                var takeLength = DataViewModel.EndPeriod - DataViewModel.StartPeriod + 1;
                filters = filters.And(a => a.Periods.Skip(skipCount).Take(takeLength).Any(v => v != 0));
            }
            if (Identifier != null && Identifier.Length > 0)
            {
                // Each character becomes its own Contains test. "AB" therefore matches identifiers
                // that contain both A and B anywhere, not only the substring "AB". The
                // per-iteration local gives each lambda its own letter.
                foreach (char alphabet in Identifier.ToCharArray())
                {
                    string myAlphabet = alphabet.ToString();
                    filters = filters.And(a => a.Card.Identifier.Contains(myAlphabet));
                }
            }
            if (CardFilters != null)
            {
                // The lambda captures the property, so the collection it refers to when the
                // predicate runs decides the match.
                filters = filters.And(t => CardFilters.Contains(t.Id));
            }
            if (CardFilterGroup != null)
            {

                // Null or empty descriptions add no condition. When a description is set, rows
                // with no Card fail it.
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
                // The lambda captures SaleFilterGroup, so its CurrencyFilters value when the
                // predicate runs is the one used.
                filters = filters.And(t => SaleFilterGroup.CurrencyFilters.Contains(t.CurrencyId));
            }

            return filters;
        }
    }
}
