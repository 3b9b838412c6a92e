using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// Raised for each item placed on a print or preview page.
    /// </summary>
    public delegate void PrintingReportItemHandler(object sender, PrintingReportItemEventArgs e);
}
