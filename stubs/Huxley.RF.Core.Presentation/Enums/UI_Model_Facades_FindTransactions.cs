// Stand-in for the host's enumerations in VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.

namespace VALNEVIK.Huxley.UI.Model.Facades.FindTransactions
{
    public enum JobSearchTypes
    {
        JobAndBelow,
        Current,
    }
}
