// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking.

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking
{
    public enum JournalType
    {
        Cheque,
        // General is the source journal combo's All (6): a journal at or above it is no restriction.
        General = 6,
    }

    public enum BusinessEventType
    {
        Invalid,
    }

    public enum JournalTransactionType
    {
    }
}
