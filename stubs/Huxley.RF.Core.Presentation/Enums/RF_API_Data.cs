// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Data.

namespace VALNEVIK.Huxley.RF.API.Data
{
    public enum GstCollectedPaidTypes
    {
        Collected,
        Paid,
        Both,
        All,
        TaxCollected,
        TaxPaid,
        Everything,
        DisplayCollected,
        DisplayPaid,
    }

    public enum TransactionType
    {
        PAY_SLIP,
    }
}
