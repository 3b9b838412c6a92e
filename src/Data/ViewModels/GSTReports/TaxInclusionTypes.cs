/*
 * Tax inclusion target; Unknown is 0, making it the default.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public enum TaxInclusionTypes
    {
        Unknown = 0,

        SaleValue,

        PurchaseValue
    }
}
