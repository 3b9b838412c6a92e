// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.API.Data.

namespace VALNEVIK.Huxley.RF.API.Data
{
    public enum GstCollectedPaidTypes
    {
        // Both comes first: a combo with nothing selected gives it. The filters' reset value
        // Everything is the windows' "Both Collected and Paid" item.
        Both,
        Collected,
        Paid,
        All,
        TaxCollected,
        TaxPaid,
        Everything = Both,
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
