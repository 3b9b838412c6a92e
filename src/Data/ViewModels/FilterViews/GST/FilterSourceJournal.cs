namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// The source journals offered by the transaction tax codes ribbon. The values are contiguous
    /// and All is the highest, because the ribbon adds one combo item per value from 0 to All; the
    /// value is passed on as the SOURCEJOURNAL parameter, and All (5) counts as no filter.
    /// </summary>
    public enum FilterSourceJournal
    {
        General = 0,
        Sales = 1,
        Purchases = 2,
        Disbursements = 3,
        Receipts = 4,
        All = 5
    }
}
