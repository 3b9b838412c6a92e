// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking.

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking
{
    public enum JournalType
    {
        Cheque,
        General,
    }

    public enum BusinessEventType
    {
        Invalid,
    }

    public enum JournalTransactionType
    {
    }
}
