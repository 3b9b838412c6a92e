using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    /// <summary>
    /// One cell that DataGridDissector takes from a report for export: a page header or footer
    /// text, a column header, or a cell of a report row (data, group header or group footer).
    /// </summary>
    public class MatrixCell
    {
        public MatrixCell()
        {
            Visible = true;
        }

        public ContentTypes ContentType { get; set; }

        public string Content { get; set; }

        public bool Visible { get; set; }

        /// <summary>
        /// Report row of a row cell; rows of data, group headers and group footers share one count.
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Display index of the report column the cell is under; null where there is none.
        /// </summary>
        public int? ColumnIndex { get; set; }

        public int? ColumnSpan { get; set; }

        /// <summary>
        /// Binding path of the cell's column or text block.
        /// </summary>
        public string DataProperty { get; set; }

        public DataTypes DataType { get; set; }

        public TextAlignment TxtAlign { get; set; }

        public bool IsP13Column { get; set; }

        /// <summary>
        /// Kind of page header or footer text.
        /// </summary>
        public RFTextBlockTypes HeaderType { get; set; }

        /// <summary>
        /// Position of a page header or footer text on the page.
        /// </summary>
        public double Left { get; set; }

        public double Top { get; set; }

        /// <summary>
        /// Width of a column header.
        /// </summary>
        public double Width { get; set; }

        public FontInfo Font { get; set; }

        /// <summary>
        /// True for the cells of report rows: data, group headers and group footers.
        /// </summary>
        public bool IsReportContent
        {
            get
            {
                return ContentType == ContentTypes.Detail
                       || ContentType == ContentTypes.GroupHeader
                       || ContentType == ContentTypes.GroupFooter;
            }
        }
    }

    /// <summary>
    /// A text of a group header line.
    /// </summary>
    public class GroupHeaderMatrixCell : MatrixCell
    {
        public GroupHeaderMatrixCell(TextBlock textBlock)
        {
            ContentType = ContentTypes.GroupHeader;
            GroupCell.Fill(this, textBlock);
            var item = textBlock as GroupHeaderItem;
            if (item != null)
            {
                ColumnIndex = item.ColumnIndex;
                ColumnSpan = item.ColumnSpan;
                DataProperty = item.DataProperty;
            }
        }

        /// <summary>
        /// True when the header is laid out by the group's control template.
        /// </summary>
        public bool FromControlTemplate { get; set; }

        public int GroupLevel { get; set; }

        public string GroupPropertyName { get; set; }
    }

    /// <summary>
    /// A text of a group footer line.
    /// </summary>
    public class GroupFooterMatrixCell : MatrixCell
    {
        public GroupFooterMatrixCell(TextBlock textBlock)
        {
            ContentType = ContentTypes.GroupFooter;
            GroupCell.Fill(this, textBlock);
            var item = textBlock as FooterItem;
            if (item != null)
            {
                ColumnIndex = item.ColumnIndex;
                ColumnSpan = item.ColumnSpan;
                DataProperty = item.DataProperty;
            }
        }

        public bool FromControlTemplate { get; set; }

        public int GroupLevel { get; set; }

        public string GroupPropertyName { get; set; }
    }

    internal static class GroupCell
    {
        /// <summary>
        /// Text, visibility, alignment and grid position of a group header or footer text block.
        /// </summary>
        internal static void Fill(MatrixCell cell, TextBlock textBlock)
        {
            cell.Content = textBlock.Text;
            cell.Visible = textBlock.Visibility == Visibility.Visible;
            cell.TxtAlign = textBlock.TextAlignment;
            cell.ColumnIndex = Grid.GetColumn(textBlock);
            cell.ColumnSpan = Grid.GetColumnSpan(textBlock);
            var textBlockEx = textBlock as TextBlockEx;
            if (textBlockEx != null)
            {
                cell.DataProperty = textBlockEx.DataProperty;
            }
        }
    }

    /// <summary>
    /// Font of a column header.
    /// </summary>
    public class FontInfo
    {
        public FontInfo(Control header)
        {
            FamilyName = header.FontFamily != null ? header.FontFamily.Source : null;
            Size = header.FontSize;
            IsBold = header.FontWeight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight();
            IsItalic = header.FontStyle == FontStyles.Italic || header.FontStyle == FontStyles.Oblique;
        }

        public string FamilyName { get; private set; }

        public double Size { get; private set; }

        public bool IsBold { get; private set; }

        public bool IsItalic { get; private set; }
    }

    /// <summary>
    /// Type of the value in an exported cell, taken from the kind of its report column.
    /// </summary>
    public enum DataTypes
    {
        Unknown = 0,
        Currency,
        DateTime,
        Percentage,
    }
}
