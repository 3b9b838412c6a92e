// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Core.

namespace VALNEVIK.Huxley.API.Core
{
    public enum DefaultAccountSetttingTypeGroup
    {
        TaxablePayroll,
    }

    public enum AnalyseInventoryGroupByOptions
    {
        Card,
    }
}
