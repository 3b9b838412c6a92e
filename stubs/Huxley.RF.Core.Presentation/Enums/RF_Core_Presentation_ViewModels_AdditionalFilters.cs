// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters.

namespace VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters
{
    public enum CustomListIndex
    {
        CustomList1,
        CustomList2,
        CustomList3,
    }
}
