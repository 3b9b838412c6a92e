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
        // The GST filter properties show collected or paid rows under these names; the windows
        // give Collected and Paid.
        DisplayCollected = Collected,
        DisplayPaid = Paid,
    }

    public enum TransactionType
    {
        PAY_SLIP,
    }
}
