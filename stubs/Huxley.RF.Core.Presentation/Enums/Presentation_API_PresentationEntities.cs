// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.PresentationEntities.

namespace VALNEVIK.Huxley.Presentation.API.PresentationEntities
{
    [System.Flags]
    public enum ItemType
    {
        None = 0,
        Stock = 0x1,
        Purchased = 0x2,
        Sold = 0x4,
        All = 0x8,
        InventoryItem = 0x10,
        Input_And_Output = 0x20,
        Inventoried = 0x40,
        MemberInventoryItem = 0x80,
        SubTotalItem = 0x100,
        Inventory = 0x200,
    }
}
