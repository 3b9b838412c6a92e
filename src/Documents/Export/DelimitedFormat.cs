/*
 * Writes a report view to a comma- or tab-separated text file. Save dissects the view's data grid
 * into positioned cells. It then writes the page header rows, one column header line, the content
 * rows in row index order, and the page footer rows, in that order. Each assembled line goes to
 * the view's OnExportTextRow as a cancellable event, whose handler may rewrite the line through
 * its builder or skip it. Columns marked P13 are left out unless the view holds P13 data.
 */
using System.IO;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Views.Base;

namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    internal class DelimitedFormat
    {
        /// <summary>
        /// Sets the delimiter for every TextExportBuilder this class creates.
        /// </summary>
        private DelimitedTypes ExportFormat { get; set; }

        public DelimitedFormat(DelimitedTypes DelimitedType)
        {
            ExportFormat = DelimitedType;
        }

        /// <summary>
        /// Returns without creating the file when the workspace view model is not an
        /// IReportExportSource (a report workspace).
        /// </summary>
        public void Save(string fileName, ReportView reportView)
        {
            var dvm = reportView.WorkspaceViewModel as IReportExportSource;
            if (dvm == null) { return; }
            // Cells is read only after Dissect has run on the view. Every later step works from
            // those cells' position, row, column, span, visibility and content type.
            var dissector = new DataGridDissector(dvm.ReportPageDataItems);
            dissector.Dissect(reportView);

            // File.CreateText overwrites any existing file at this path.
            using (var file = File.CreateText(fileName))
            {
                TextExportBuilder builder;
                
                // Write Page Header
                foreach (var rowItems in dissector.Cells
                    .Where(i => i.ContentType == ContentTypes.PageHeader)
                    .GroupBy(i => i.Top)
                    .OrderBy(g => g.Key))
                {
                    // Cells that share a Top value form one output line, with lines ordered top to
                    // bottom and cells left to right. A delimiter is added only once the builder
                    // holds text. Because AppendText skips blanks, a blank first cell also
                    // suppresses the delimiter before the next cell.
                    var sortedCells = rowItems.OrderBy(c => c.Left);
                    builder = new TextExportBuilder(ExportFormat);
                    foreach (var cell in sortedCells)
                    {
                        if (!cell.Visible) continue;
                        if (builder.Length > 0)
                        {
                            builder.AppendDelimited();
                        }
                        builder.AppendText(cell.Content);
                    }
                    builder.AppendLine();
                    // A handler may change the text through args.TextBuilder before Content is
                    // read, or set Cancel to drop this line from the file.
                    var args = new TextExportEventArgs(ExportFormat, ContentTypes.PageHeader, sortedCells, builder);
                    reportView.OnExportTextRow(args);
                    if (args.Cancel)
                    {
                        continue;
                    }
                    file.Write(args.Content);
                }

                // Column indexes of hidden headers, used below to leave out delimiters in group
                // footer rows.
                var invisibleColumnHeaders = dissector.Cells.Where(i => i.ContentType == ContentTypes.InvisibleColumnHeader)
                    .GroupBy(i => i.ColumnIndex)
                    .OrderBy(g => g.Key).ToList();

                // Column indexes holding P13 cells. They are used the same way, and to drop those
                // cells' text when the view has no P13 data.
                var IsP13ColumnHeaders = dissector.Cells.Where(i => i.IsP13Column)
                    .GroupBy(i => i.ColumnIndex)
                    .OrderBy(g => g.Key).ToList();

                var columnHeaders = dissector.Cells
                    .Where(i => i.ContentType == ContentTypes.ColumnHeader)
                    .OrderBy(i => i.ColumnIndex);

                builder = new TextExportBuilder(ExportFormat);
                // This is the first header that will actually be written. Every later written
                // header gets a delimiter before it, so the line never starts with one.
                var firstCell = reportView.IsP13Data
                                    ? columnHeaders.FirstOrDefault(c => c.Visible)
                                    : columnHeaders.FirstOrDefault(c => c.Visible && !c.IsP13Column);

                foreach (var cell in columnHeaders)
                {
                    if (!cell.Visible) continue;

                    if (!cell.IsP13Column || reportView.IsP13Data)
                    {
                        if (!ReferenceEquals(firstCell, cell))
                        {
                            builder.AppendDelimited();
                        }

                        builder.AppendText(cell.Content);
                    }
                }
                // The first call ends the header line, and the next two add the blank lines that
                // separate it from the content rows.
                builder.AppendLine();
                builder.AppendLine();
                builder.AppendLine();
                
                // A cancelled header line is simply not written, and processing goes on either
                // way.
                var args1 = new TextExportEventArgs(ExportFormat, ContentTypes.ColumnHeader, columnHeaders, builder);
                reportView.OnExportTextRow(args1);
                if (!args1.Cancel)
                {
                    file.Write(args1.Content);
                }


                // Write row items
                // dataCollection group first.
                foreach (var rowItems in dissector.Cells
                    .Where(i => i.IsReportContent)
                    .GroupBy(i => i.RowIndex)
                    .OrderBy(g => g.Key))
                {
                    // Holds the cells of one RowIndex. They end up ordered by Left, and because
                    // the second OrderBy is stable, ColumnIndex breaks ties.
                    var sortedCells = rowItems.OrderBy(c => c.ColumnIndex.GetValueOrDefault()).OrderBy(c => c.Left);

                    var firstCellToShow = reportView.IsP13Data
                    ? sortedCells.FirstOrDefault(c => c.Visible)
                    : sortedCells.FirstOrDefault(c => c.Visible && !c.IsP13Column);

                    // A row with no cell to show is skipped entirely, line break included.
                    if (firstCellToShow != null)
                    {
                        builder = new TextExportBuilder(ExportFormat);
                        // Group footer cells that do not come from a control template can span
                        // columns, so their line is built by column slot rather than by cell. Each
                        // slot from 0 up to the last covered index gets a delimiter before it,
                        // plus the text of the visible cell whose span ends there.
                        if (firstCellToShow is GroupFooterMatrixCell && !(firstCellToShow as GroupFooterMatrixCell).FromControlTemplate)
                        {
                            // Group Footer row has format issue because of combined column.
                            var colMaxIndex = sortedCells.Max(c => c.Visible ? c.ColumnIndex + (c.ColumnSpan - 1) : 0).GetValueOrDefault();
                            for (var i = 0; i <= colMaxIndex; i++)
                            {
                                // The delimiter before slot i is left out when column i-1 has a
                                // hidden header, or is a P13 column in a view without P13 data.
                                // This keeps those columns from leaving empty fields.
                                if (i != 0 && !invisibleColumnHeaders.Any(a => a.Key.HasValue && (a.Key.Value + 1) == i)) //If is invisible columnheader, do not add delimiter
                                    if (reportView.IsP13Data == true || !IsP13ColumnHeaders.Any(a => a.Key.HasValue && (a.Key.Value + 1) == i)) //If is P13 column, do not add delimiter
                                        builder.AppendDelimited();

                                // A spanning cell is placed at its last covered slot, so the
                                // earlier slots of its span stay empty.
                                var cell = sortedCells.FirstOrDefault(c => c.Visible && (c.ColumnIndex + (c.ColumnSpan - 1)) == i);
                                
                                if (cell != null && cell.Visible && (reportView.IsP13Data || !IsP13ColumnHeaders.Any(a => a.Key.HasValue && a.Key.Value == i))) builder.AppendText(cell.Content);
                            }
                        }
                        else
                        {
                            // All other rows write their visible cells in order, skipping P13
                            // cells unless the view holds P13 data.
                            foreach (var cell in sortedCells)
                            {
                                if (!cell.Visible) continue;
                                if (cell.IsP13Column && !reportView.IsP13Data) continue; // Exclude P13

                                if (!ReferenceEquals(firstCellToShow, cell))
                                {
                                    builder.AppendDelimited();
                                }
                                builder.AppendText(cell.Content);
                            }
                        }                        
                        builder.AppendLine();

                        // The event carries the first shown cell's content type, so handlers can
                        // tell group rows from data rows.
                        var args = new TextExportEventArgs(ExportFormat, firstCellToShow.ContentType, sortedCells, builder);
                        reportView.OnExportTextRow(args);
                        if (args.Cancel)
                        {
                            continue;
                        }
                        file.Write(args.Content);
                    }
                }
                // Writes a blank line that separates the content from the page footer.
                file.WriteLine();

                // Write Page Footer
                foreach (var rowItems in dissector.Cells
                    .Where(i => i.ContentType == ContentTypes.PageFooter && i.HeaderType != RFTextBlockTypes.PageNumber)
                    .GroupBy(i => i.Top)
                    .OrderBy(g => g.Key))
                {
                    // Footer cells are grouped by Top just like the header, but page number blocks
                    // are excluded by the filter above.
                    var sortedCells = rowItems.OrderBy(c => c.Left);
                    builder = new TextExportBuilder(ExportFormat);

                    foreach (var cell in sortedCells)
                    {
                        if (!cell.Visible) continue;
                        if (builder.Length > 0)
                        {
                            builder.AppendDelimited();
                        }
                        builder.AppendText(cell.Content);
                    }
                    builder.AppendLine();

                    var args = new TextExportEventArgs(ExportFormat, ContentTypes.PageFooter, sortedCells, builder);
                    reportView.OnExportTextRow(args);
                    if (args.Cancel)
                    {
                        continue;
                    }
                    file.Write(args.Content);
                }
                file.Flush();
                file.Close();
            }
        }
    }
}
