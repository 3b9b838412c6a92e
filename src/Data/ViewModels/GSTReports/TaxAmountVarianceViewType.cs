namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    /// <summary>
    /// Selects which rows the tax amount variance report shows.
    /// </summary>
    public enum TaxAmountVarianceViewType
    {
        /// <summary>
        /// Zero, the reset state: invoices, bills and collected banking tax.
        /// </summary>
        GSTSummary = 0,

        /// <summary>
        /// The sales and purchases events and banking tax that was not collected.
        /// </summary>
        ClassicGSTDetail,

        /// <summary>
        /// The variances on sales and receipts.
        /// </summary>
        SalesReceiptsVariance,

        /// <summary>
        /// The variances on purchases and disbursements.
        /// </summary>
        PurchasesDisbursementsVariance
    }
}
