// Stand-in for the host's enumerations in VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    public enum PriceLevel
    {
        All,
        A,
        B,
        C,
        D,
        E,
        F,
        // Standard, the filters' reset value, is the ribbon's index 0 "All": the index is cast to
        // and from PriceLevel.
        Standard = All,
    }

    public enum IncludeItems
    {
        All,
        Specifically,
        Out_Of_Stock,
        Below_Reorder_Level,
        Standard,
        PurchasedAssets,
        SoldAssets,
        InventoriedAssets,
    }

    public enum SellPriceType
    {
        Both,
        SellPrice1,
        SellPrice2,
        SellPriceMinusDiscount,
        // The ribbons cast the combo index to and from SellPriceType. Index 0, 1, 2 are As
        // recorded, Tax inclusive, Tax exclusive on the items lists (the summary ribbon names them
        // Both, SellPrice1, SellPrice2) and Base, Computed, Last sell price on the price list
        // summary, whose reset value Standard is index 0; the price code switches on these names.
        AsRecorded = Both,
        TaxInclusive = SellPrice1,
        TaxExclusive = SellPrice2,
        BasePrice = Both,
        ComputedPrice = SellPrice1,
        LastSellPrice = SellPrice2,
        CalculatedAsTaxInclusive = SellPrice1,
        CalculatedAsTaxExclusive = SellPrice2,
        Standard = Both,
    }
}
