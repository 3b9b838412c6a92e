/*
 * Item grouping choices; Item is zero, so it is the default.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public enum ItemGroupBy
    {
        Item = 0,

        Location,

        OnlyItem
    }
}
