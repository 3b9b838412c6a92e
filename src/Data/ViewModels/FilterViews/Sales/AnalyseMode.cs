/*
 * Sales analysis measure: DollarsSold (0, the default), UnitsSold (1), CostOfSales (2).
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    public enum AnalyseMode
    {
        DollarsSold = 0,
        UnitsSold,
        CostOfSales
    }
}
