namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Cost basis options. It could be average cost or last price. Mobile refers to them as OnItemCost and LastPrice.
    /// </summary>
    public enum PriceCostBasis
    {
        /// <summary>
        /// Indicates that the instance from the enum has cost basis  = OnItemCost.
        /// </summary>
        AverageCost = 0,

        /// <summary>
        /// Indicates that the instance from the enum has cost basis = LastPrice.
        /// </summary>
        LastPrice
    }

    /// <summary>
    /// This file contains all the tax enumerations that are used for marking item price as tax inclusive and tax exclusive.
    /// </summary>
    public enum PriceCostBasisTax
    {
        /// <summary>
        /// Indicates a value with price cost basis tax as tax inclusive.
        /// </summary>
        TaxInclusive = 0,

        /// <summary>
        /// Indicates a value with price cost basis tax as tax exclusive.
        /// </summary>
        TaxExclusive
    }

    /// <summary>
    /// Tells whether the current price is shown with tax or without it. It uses the same numbers as
    /// PriceCostBasisTax, but the two are separate types.
    /// </summary>
    public enum PriceCurrentPriceTax
    {
        /// <summary>
        /// Indicates a value with price current price as tax inclusive.
        /// </summary>
        TaxInclusive = 0,

        /// <summary>
        /// Indicates a value with price current price as tax exclusive.
        /// </summary>
        TaxExclusive
    }
}
