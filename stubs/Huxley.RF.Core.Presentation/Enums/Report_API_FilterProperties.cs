// Stand-in for the host's enumerations in VALNEVIK.Huxley.Report.API.FilterProperties.

namespace VALNEVIK.Huxley.Report.API.FilterProperties
{
    public enum ItemGroupBy
    {
        Item,
        Location,
        OnlyItem,
    }
}
