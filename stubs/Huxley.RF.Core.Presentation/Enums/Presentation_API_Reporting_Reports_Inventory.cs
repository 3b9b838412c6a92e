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
        Standard,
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
        BasePrice,
        ComputedPrice,
        LastSellPrice,
        AsRecorded,
        TaxInclusive,
        TaxExclusive,
        CalculatedAsTaxInclusive,
        CalculatedAsTaxExclusive,
        Standard,
    }
}
