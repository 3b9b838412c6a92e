// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax.

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax
{
    public enum TaxAmountVarianceType
    {
        SalesInvoice,
        PurchaseBill,
        BankingTransaction,
        Sales,
        Purchases,
    }
}
