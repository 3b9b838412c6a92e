namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    using System.Collections.Generic;
    using System.Windows.Documents;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;

    /// <summary>
    /// What a report workspace hands to the text and Excel exports: its view, the paged report
    /// items the exports cut into cells, and the Excel layout settings.
    /// </summary>
    public interface IReportExportSource
    {
        ReportView ReportView { get; }

        /// <summary>
        /// The paged report items of the last preview or Excel rendering.
        /// </summary>
        IList<PageItem> ReportPageDataItems { get; }

        /// <summary>
        /// Renders the report in memory and refreshes ReportPageDataItems.
        /// </summary>
        FixedDocument GetPrintViewDocumentForExcel();

        /// <summary>
        /// Columns by which data rows are moved against the group indentation; negative moves them
        /// to the left.
        /// </summary>
        short ExcelDetailIndent { get; }

        /// <summary>
        /// True leaves the page header (company, title, dates) out of the workbook.
        /// </summary>
        bool HideExcelHeader { get; }
    }
}
