#region Usings

// Default
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.Utilities.Linq;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Filter properties of the supplier analyse purchases financial year comparison report.
    /// </summary>
    [Serializable]
    public class SupplierAnalysePurchasesFYComparisonFilterProperties : AnalysePurchasesBaseFilterProperties<RFSupplierAnalysePurchasesFYComparisonDataModel>
    {
        protected override Expression<Func<RFSupplierAnalysePurchasesFYComparisonDataModel, bool>> BuildFilters()
        {
            var result = base.BuildFilters();

            // Unless zero balances are included, a supplier is kept only when it has purchases in
            // this year's range or in the selected year's range.
            if (!IncludeZeroBalance)
            {
                result = result.And(a => (a.TotalPurchasesAmount ?? 0m) != 0m || (a.SelectedYearTotalPurchasesAmount ?? 0m) != 0m);
            }

            return result;
        }
    }
}
