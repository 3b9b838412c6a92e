namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using ClosedXML.Excel;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    /// <summary>
    /// Writes a report into an Excel workbook: the page header, the column headers, then one row
    /// per report row (group headers, data rows, group footers) and the page footer. Amounts,
    /// dates and percentages are written as values.
    /// </summary>
    public class ExcelManager : IExcelManager
    {
        private const string AmountFormat = "#,##0.00;-#,##0.00";
        private const string PercentageFormat = "0.00%";
        private const int ShortDateFormatId = 14;
        private const int MaxSheetNameLength = 31;

        private static readonly ExcelManager _instance = new ExcelManager();

        private ExcelManager()
        {
        }

        public static ExcelManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Without a file name the workbook is written to the temp folder and opened.
        /// </summary>
        public bool Export(IReportWorkspaceViewModel workspaceVm, string fileName = null)
        {
            var source = workspaceVm as IReportExportSource;
            if (source == null || source.ReportView == null)
            {
                return false;
            }

            // The page items of the finished preview are used as they are, as for the text
            // exports; without a preview the report is rendered in memory first.
            if (source.ReportPageDataItems == null || source.ReportPageDataItems.Count == 0)
            {
                source.GetPrintViewDocumentForExcel();
            }

            var reportView = source.ReportView;
            var dissector = new DataGridDissector(source.ReportPageDataItems ?? new List<PageItem>());
            dissector.Dissect(reportView);

            // Hidden cells, and the year-end adjustment column of a report without such data, are
            // left out as on screen.
            var cells = dissector.Cells
                .Where(c => c != null && c.Visible && (!c.IsP13Column || reportView.IsP13Data))
                .ToList();

            string sheetName = GetSheetName(workspaceVm.Name);
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add(sheetName);
                int row = 1;

                if (!source.HideExcelHeader)
                {
                    row = WritePageTexts(sheet, cells.Where(c => c.ContentType == ContentTypes.PageHeader), row);
                    row++;
                }

                // Data columns come after one column per group level, moved by ExcelDetailIndent.
                int groupLevels = cells.OfType<GroupHeaderMatrixCell>().Select(c => c.GroupLevel + 1)
                    .Concat(cells.OfType<GroupFooterMatrixCell>().Select(c => c.GroupLevel + 1))
                    .DefaultIfEmpty(0)
                    .Max();
                int nextColumn = 1 + Math.Max(0, groupLevels + source.ExcelDetailIndent);

                var columnMap = new Dictionary<int, int>();
                var columnHeaders = cells
                    .Where(c => c.ContentType == ContentTypes.ColumnHeader && c.ColumnIndex.HasValue)
                    .OrderBy(c => c.ColumnIndex.Value)
                    .ToList();
                foreach (var header in columnHeaders)
                {
                    if (columnMap.ContainsKey(header.ColumnIndex.Value))
                    {
                        continue;
                    }

                    columnMap[header.ColumnIndex.Value] = nextColumn;
                    var xlCell = sheet.Cell(row, nextColumn);
                    xlCell.Value = header.Content ?? string.Empty;
                    xlCell.Style.Font.Bold = true;
                    xlCell.Style.Font.Italic = header.Font != null && header.Font.IsItalic;
                    SetAlignment(xlCell, header.TxtAlign);
                    if (header.Width > 0)
                    {
                        // A character of the default Excel font is about 7 pixels wide.
                        sheet.Column(nextColumn).Width = Math.Max(8, header.Width / 7);
                    }

                    nextColumn++;
                }

                if (columnHeaders.Count > 0)
                {
                    row++;
                }

                // Columns of data cells that have no visible header (headers turned off).
                foreach (int columnIndex in cells
                    .Where(c => c.ContentType == ContentTypes.Detail && c.ColumnIndex.HasValue)
                    .Select(c => c.ColumnIndex.Value)
                    .Distinct()
                    .OrderBy(i => i))
                {
                    if (!columnMap.ContainsKey(columnIndex))
                    {
                        columnMap[columnIndex] = nextColumn++;
                    }
                }

                foreach (var rowCells in cells.Where(c => c.IsReportContent).GroupBy(c => c.RowIndex).OrderBy(g => g.Key))
                {
                    foreach (var cell in rowCells.OrderBy(c => c.ColumnIndex.GetValueOrDefault()))
                    {
                        int column = GetColumn(cell, columnMap);
                        while (!sheet.Cell(row, column).IsEmpty())
                        {
                            column++;
                        }

                        var xlCell = sheet.Cell(row, column);
                        SetValue(xlCell, cell);
                        SetAlignment(xlCell, cell.TxtAlign);
                        if (cell.ContentType != ContentTypes.Detail)
                        {
                            xlCell.Style.Font.Bold = true;
                        }
                    }

                    row++;
                }

                row++;
                WritePageTexts(sheet, cells.Where(c => c.ContentType == ContentTypes.PageFooter && c.HeaderType != RFTextBlockTypes.PageNumber), row);

                if (string.IsNullOrEmpty(fileName))
                {
                    string path = GetTempFileName(sheetName);
                    workbook.SaveAs(path);
                    Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                }
                else
                {
                    workbook.SaveAs(fileName);
                }
            }

            return true;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Page header or footer texts, one sheet row per line of the page (same Top), from the
        /// first column in the order they stand on the line. Returns the row after the last.
        /// </summary>
        private static int WritePageTexts(IXLWorksheet sheet, IEnumerable<MatrixCell> cells, int row)
        {
            foreach (var line in cells.GroupBy(c => c.Top).OrderBy(g => g.Key))
            {
                int column = 1;
                foreach (var cell in line.OrderBy(c => c.Left))
                {
                    if (string.IsNullOrEmpty(cell.Content))
                    {
                        continue;
                    }

                    var xlCell = sheet.Cell(row, column++);
                    xlCell.Value = cell.Content;
                    if (cell.HeaderType == RFTextBlockTypes.Title || cell.HeaderType == RFTextBlockTypes.CompanyName)
                    {
                        xlCell.Style.Font.Bold = true;
                    }
                }

                row++;
            }

            return row;
        }

        /// <summary>
        /// A data cell goes under its report column. A group header or footer text goes under the
        /// last report column it spans, or else into its group level's column.
        /// </summary>
        private static int GetColumn(MatrixCell cell, IDictionary<int, int> columnMap)
        {
            int column;
            if (cell.ColumnIndex.HasValue)
            {
                int lastSpanned = cell.ColumnIndex.Value + Math.Max(1, cell.ColumnSpan.GetValueOrDefault(1)) - 1;
                if (cell.ContentType != ContentTypes.Detail && columnMap.TryGetValue(lastSpanned, out column))
                {
                    return column;
                }

                if (columnMap.TryGetValue(cell.ColumnIndex.Value, out column))
                {
                    return column;
                }
            }

            var header = cell as GroupHeaderMatrixCell;
            if (header != null)
            {
                return 1 + header.GroupLevel;
            }

            var footer = cell as GroupFooterMatrixCell;
            if (footer != null)
            {
                return 1 + footer.GroupLevel;
            }

            return 1;
        }

        private static void SetValue(IXLCell xlCell, MatrixCell cell)
        {
            string text = cell.Content ?? string.Empty;
            switch (cell.DataType)
            {
                case DataTypes.Currency:
                    decimal amount;
                    if (TryParseNumber(text, out amount))
                    {
                        xlCell.Value = amount;
                        xlCell.Style.NumberFormat.Format = AmountFormat;
                        return;
                    }

                    break;
                case DataTypes.Percentage:
                    decimal percentage;
                    if (TryParseNumber(text.Replace("%", string.Empty), out percentage))
                    {
                        xlCell.Value = percentage / 100m;
                        xlCell.Style.NumberFormat.Format = PercentageFormat;
                        return;
                    }

                    break;
                case DataTypes.DateTime:
                    DateTime date;
                    if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    {
                        xlCell.Value = date;
                        xlCell.Style.NumberFormat.NumberFormatId = ShortDateFormatId;
                        return;
                    }

                    break;
            }

            xlCell.Value = text;
        }

        /// <summary>
        /// Reads an amount as shown in the report, such as "$1,234.50", "-1,234.50" or
        /// "(1,234.50)"; an empty text is not a number.
        /// </summary>
        private static bool TryParseNumber(string text, out decimal value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            if (decimal.TryParse(text.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out value))
            {
                return true;
            }

            var numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            bool negative = text.Contains("(") || text.Contains(numberFormat.NegativeSign);
            string digits = new string(text.Where(ch => char.IsDigit(ch) || numberFormat.NumberDecimalSeparator.IndexOf(ch) >= 0).ToArray());
            if (!decimal.TryParse(digits, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out value))
            {
                return false;
            }

            if (negative)
            {
                value = -value;
            }

            return true;
        }

        private static void SetAlignment(IXLCell xlCell, TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.Right:
                    xlCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                    break;
                case TextAlignment.Center:
                    xlCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                    break;
            }
        }

        /// <summary>
        /// A new file in the temp folder named after the report: "Sales.xlsx", else "Sales 1.xlsx"
        /// and so on, so that a workbook still open from an earlier export is not overwritten.
        /// </summary>
        private static string GetTempFileName(string reportName)
        {
            string name = new string(reportName.Where(ch => !Path.GetInvalidFileNameChars().Contains(ch)).ToArray());
            string path = Path.Combine(Path.GetTempPath(), name + ".xlsx");
            for (int i = 1; File.Exists(path); i++)
            {
                path = Path.Combine(Path.GetTempPath(), string.Format("{0} {1}.xlsx", name, i));
            }

            return path;
        }

        /// <summary>
        /// The report name without the characters a sheet name may not hold, cut to 31 characters.
        /// </summary>
        private static string GetSheetName(string reportName)
        {
            var invalid = new[] { ':', '\\', '/', '?', '*', '[', ']' };
            string name = new string((reportName ?? string.Empty).Where(ch => !invalid.Contains(ch)).ToArray()).Trim();
            if (name.Length == 0)
            {
                name = "Report";
            }

            return name.Length > MaxSheetNameLength ? name.Substring(0, MaxSheetNameLength) : name;
        }
    }
}
