/*
 * Turns a report view into printable WPF flow documents. Header and footer pages get cloned copies
 * of the view's header and footer containers, and the body gets a Table rebuilt from the report's
 * DataGrid columns, rows, group headers and group footers. Page geometry comes from the view's
 * ActualSize, PageMargin and the measured heights of its header, body and footer areas, so the
 * paddings keep each part clear of the others. The body table is filled only when the grid's item
 * containers have been generated, because cell contents are read from realized DataGridRow and
 * DataGridCell containers and copied through XAML serialization. CreateTable builds the columns
 * and header row first, and ProcessGroup and ProcessItem then append row groups to that table.
 */
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Dialogs;
using VALNEVIK.Huxley.RF.Core.Presentation.Documents;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.Core.Presentation.Serialization;
using System.Xml.Linq;
using System.Xml;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using Paragraph = System.Windows.Documents.Paragraph;
using Table = System.Windows.Documents.Table;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportDocumentPaginator : RFDocumentPaginator
    {
        public ReportDocumentPaginator(ReportDocumentPaginatorSource paginatorSource, ReportView report)
            : base(paginatorSource, report)
        {
        }

        /// <summary>
        /// Holds the last body document passed to CreateDocumentBody; it stays null until that
        /// method has run.
        /// </summary>
        public FlowDocument FDoc { get; set; }

        /// <summary>
        /// The cast yields null when RFDocument is not a ReportView, and every member below that
        /// reads Report would then throw.
        /// </summary>
        private ReportView Report
        {
            get { return RFDocument as ReportView; }
        }

        protected override void CreateDocumentHeader(FlowDocument page)
        {
            // The header page is only as tall as the header area plus the top margin, with zero
            // bottom padding. For example, a 40 top margin and an 80 header height give a 120 page
            // height.
            page.PageWidth = Report.ActualSize.Width;
            page.ColumnWidth = Report.ActualSize.Width;
            page.PageHeight = Report.HeaderAreaContainer.ActualHeight + Report.PageMargin.Top;
            page.PagePadding = new Thickness(Report.PageMargin.Left, Report.PageMargin.Top, Report.PageMargin.Right,0);
            var section1 = new Section();
            var headerBlockUIContainer = new BlockUIContainer();
            XElement copyGridXElement = null;
            // A copy is placed on the page rather than the live container, because a WPF element
            // can have only one parent and the original stays in the view.
            var copyHeaderContainer = RFViewSerializer.CloneHeaderContainer(Report, ref copyGridXElement);
            headerBlockUIContainer.Child = copyHeaderContainer;
            section1.Blocks.Add(headerBlockUIContainer);
            page.Blocks.Add(section1);
        }

        protected override void CreateDocumentFooter(FlowDocument page, Int32 pageNum)
        {
            page.PageWidth = Report.ActualSize.Width;
            page.ColumnWidth = Report.ActualSize.Width;
            page.PageHeight = Report.ActualSize.Height;
            // Top padding pushes the footer past the top margin, header and body so it sits at the
            // bottom of a full-height page. For example, margin top 40, header 80 and body 900
            // give a top padding of 1020.
            page.PagePadding = new Thickness(Report.PageMargin.Left, Report.PageMargin.Top + Report.HeaderAreaContainer.ActualHeight + Report.BodyAreaContainer.ActualHeight, Report.PageMargin.Right, Report.PageMargin.Bottom);

            var section1 = new Section();
            var footerBlockUIContainer = new BlockUIContainer();
            XElement copyGridXElement = null;
            var copyFooterContainer = RFViewSerializer.CloneFooterContainer(Report, ref copyGridXElement);
            // Only direct children of the cloned footer container are searched, so an RFPageNumber
            // nested deeper keeps its own values.
            var pageNumbers = copyFooterContainer.Children.OfType<RFPageNumber>();
            if (pageNumbers != null && pageNumbers.Count() > 0)
            {
                foreach (RFPageNumber pageNumber in pageNumbers)
                {
                    // pageNum is zero-based, so page index 0 is shown as page 1.
                    pageNumber.CurrentPage = pageNum + 1;
                    pageNumber.TotalPages = TotalPages;
                }
            }
            // Fixes the copy to the live footer's measured height so the clone lays out at the
            // same size as on screen.
            copyFooterContainer.Height = Report.FooterAreaContainer.ActualHeight;
            footerBlockUIContainer.Child = copyFooterContainer;
            section1.Blocks.Add(footerBlockUIContainer);
            page.Blocks.Add(section1);
        }

        protected override void CreateDocumentBody(FlowDocument printableDoc)
        {
            // Clearing first keeps a repeated call from stacking a second table under the first.
            printableDoc.Blocks.Clear();
            // Top padding reserves the header, and bottom padding reserves the footer plus 60 more
            // units. For example, a bottom margin of 40 and a footer of 50 give a bottom padding
            // of 150.
            printableDoc.PagePadding = new Thickness(Report.PageMargin.Left, Report.PageMargin.Top + Report.HeaderAreaContainer.ActualHeight, Report.PageMargin.Right, Report.PageMargin.Bottom + Report.FooterAreaContainer.ActualHeight + 60);
            var section1 = new Section();
            section1.Blocks.Add(CreateReportTable());
            printableDoc.Blocks.Add(section1);
           
            FDoc = printableDoc;
        }

        protected override void CreateWatermark(DrawingContext dtx)
        {
            RenderWaterMark(dtx, Report.Watermark);
        }

        /// <summary>
        /// A null watermark, or one that is neither a text nor a picture watermark, draws nothing.
        /// </summary>
        private void RenderWaterMark(DrawingContext dc, RFWatermark watermark)
        {
            if (watermark != null)
            {
                if (watermark is RFTextWatermark)
                {
                    var TextWatermark = watermark as RFTextWatermark;
                    if (TextWatermark.IsDiagonal)
                    {                       
                        // Rotates by -45 degrees around the report's centre. The matching Pop
                        // after drawing limits the transform to the text.
                        dc.PushTransform(new RotateTransform(-45, Report.ActualWidth / 2, Report.ActualHeight / 2));
                    }
                   
                    // A new brush is built from the colour so that setting Opacity below does not
                    // change the watermark's own TextColor brush.
                    var textBrush = new SolidColorBrush((TextWatermark.TextColor as SolidColorBrush).Color);
                    // FormattedText needs the DPI scale, which is read here from a fresh visual.
                    double pixelsPerDip = VisualTreeHelper.GetDpi(new ContainerVisual()).PixelsPerDip;
                    textBrush.Opacity = TextWatermark.Opacity;
                    var text = new FormattedText(TextWatermark.Text,
                             System.Globalization.CultureInfo.CurrentUICulture,
                             System.Windows.FlowDirection.LeftToRight,
                             new Typeface(TextWatermark.FontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal),
                             TextWatermark.FontSize, textBrush, pixelsPerDip);                   
                    // Centres the text on the report. For example, an 800-wide report and 300-wide
                    // text give x = 400 - 150 = 250, and y is worked out the same way from the
                    // heights.
                    dc.DrawText(text, new System.Windows.Point((Report.ActualWidth / 2) - (text.Width / 2), (Report.ActualHeight / 2) - (text.Height / 2)));

                    if (TextWatermark.IsDiagonal)
                    {                       
                        dc.Pop();
                    }
                }
                else if (watermark is RFPictureWatermark)
                {
                    var pictureWatermark = watermark as RFPictureWatermark;
                    // The image is stretched over the whole report rectangle, and the pushed
                    // opacity is popped right after drawing so it affects only the image.
                    dc.PushOpacity(pictureWatermark.Opacity);
                    dc.DrawImage(pictureWatermark.Image.Clone() as ImageSource, new Rect(0, 0, Report.ActualWidth, Report.ActualHeight));
                    dc.Pop();
                }
            }
        }        

        /// <summary>
        /// Returns an empty Table, with no columns or header row, when the grid's containers are
        /// not yet generated. Otherwise it recurses through each top-level group, or puts every
        /// item into one row group after the header row group.
        /// </summary>
        private Table CreateReportTable()
        {
            ReportDataGrid dataGrid = Report.ReportDataListView;
            Table reportTable = new Table();
            if (dataGrid.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                reportTable = CreateTable();
                if (dataGrid.Items.Groups != null && dataGrid.Items.Groups.Count > 0)
                {
                    foreach (CollectionViewGroup group in dataGrid.Items.Groups)
                    {
                        ProcessGroup(group, reportTable);
                    }
                }
                else
                {
                    var tableRowGroup1 = new TableRowGroup();
                    foreach (object item in dataGrid.Items)
                    {
                        ProcessItem(item, tableRowGroup1);
                    }
                    reportTable.RowGroups.Add(tableRowGroup1);
                }

            }
            return reportTable;
        }

        private void ProcessItem(object item, TableRowGroup itemRowGroup)
        {
            ReportDataGrid dataGrid = this.Report.ReportDataListView;
            // Items with no realized row container are skipped and produce no table row.
            UIElement obj =dataGrid.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
            if (obj != null)
            {
           
                (obj as FrameworkElement).DataContext = item;
                var itemTableRow = new TableRow();
                DataGridRow gridRow = obj as DataGridRow;
                // Row-level background, font and foreground are copied from the DataGridRow so the
                // printed row looks like the on-screen one.
                itemTableRow.Background = gridRow.Background;
                itemTableRow.FontFamily = gridRow.FontFamily;
                itemTableRow.FontSize = gridRow.FontSize;
                itemTableRow.Foreground = gridRow.Foreground;
                itemTableRow.FontStretch = gridRow.FontStretch;
                itemTableRow.FontWeight = gridRow.FontWeight;
                // Only visible columns become table cells. GetCell still receives the column's
                // position in the full Columns collection.
                var columns = dataGrid.Columns.Where(c => c.Visibility == System.Windows.Visibility.Visible);
                if (columns != null)
                {
                    foreach (DataGridColumn dataGridColumn in columns)
                    {
                        DataGridCell cell = ReportDocumentPaginator.GetCell(dataGrid, 1, dataGrid.Columns.IndexOf(dataGridColumn), item);
                        if (cell != null)
                        {
                            // Content is round-tripped through XamlWriter and XamlReader to get a
                            // detached copy. Non-TextBlock content is cloned as a UIElement
                            // instead, or replaced by an empty cell, so every column found still
                            // gets one cell; a null cell adds nothing.
                            TextBlock cellContent = XamlReader.Load(XmlReader.Create(new StringReader(System.Windows.Markup.XamlWriter.Save(cell.Content)))) as TextBlock;
                            if (cellContent == null)
                            {
                                UIElement otherContent = cell.Content as UIElement;
                                itemTableRow.Cells.Add(otherContent != null ? new TableCell(new BlockUIContainer(CloneUIElement(otherContent))) : new TableCell());
                                continue;
                            }
                            TableCell itemCell = new TableCell();
                            // Stretch and any other alignment fall back to left-aligned text.
                            switch (cell.HorizontalContentAlignment)
                            {
                                case System.Windows.HorizontalAlignment.Left:
                                    cellContent.TextAlignment = TextAlignment.Left;
                                    break;
                                case System.Windows.HorizontalAlignment.Center:
                                    cellContent.TextAlignment = TextAlignment.Center;
                                    break;
                                case System.Windows.HorizontalAlignment.Right:
                                    cellContent.TextAlignment = TextAlignment.Right;
                                    break;
                                default:
                                    cellContent.TextAlignment = TextAlignment.Left;
                                    break;
                            }

                            // Only ReportColumn carries a wrapping setting; other columns keep the
                            // TextBlock's own wrapping.
                            var reportColumn = dataGridColumn as ReportColumn;
                            if (reportColumn != null)
                            {
                                cellContent.TextWrapping = reportColumn.TextWrapping;
                            }
                            itemCell.Blocks.Add(new BlockUIContainer(cellContent));
                            itemTableRow.Cells.Add(itemCell);
                        }
                    }
                }
                itemRowGroup.Rows.Add(itemTableRow);
            }
        }

        /// <summary>
        /// Each group gets its own TableRowGroup, added to the table before its subgroups, so
        /// nested groups follow their parent's header. Header and footer are taken from a fresh
        /// instance of the GroupItem's template, which this code expects to be a StackPanel with
        /// the header at index 0 and the footer at index 2.
        /// </summary>
        private void ProcessGroup(CollectionViewGroup group, Table reportTable)
        {
            var dataGrid = this.Report.ReportDataListView;
            var tableRowGroup1 = new TableRowGroup();
            reportTable.RowGroups.Add(tableRowGroup1);
            StackPanel groupStackPanel =
                (dataGrid.ItemContainerGenerator.ContainerFromItem(group) as GroupItem).Template.LoadContent() as StackPanel;
            groupStackPanel.DataContext = group;
            TableRow rowGroup1 = new TableRow();
            TableCell cellGrp1 = new TableCell();
            var columns = dataGrid.Columns.Where(c => c.Visibility == System.Windows.Visibility.Visible);
            if (columns != null)
            {
                // The header cell spans all visible columns so it runs across the full table
                // width.
                cellGrp1.ColumnSpan = columns.Count();
            }
            // The header must leave the panel before it can sit in a BlockUIContainer. Inserting a
            // Border keeps the footer at index 2: [header, items, footer] becomes [items, footer]
            // and then [Border, items, footer].
            UIElement groupHeader = groupStackPanel.Children[0];
            groupStackPanel.Children.RemoveAt(0);
            groupStackPanel.Children.Insert(0, new Border());
            (groupHeader as FrameworkElement).DataContext = group;
            cellGrp1.Blocks.Add(new BlockUIContainer(groupHeader));
            rowGroup1.Cells.Add(cellGrp1);
            tableRowGroup1.Rows.Add(rowGroup1);
            // A bottom-level group's footer follows its items in the same row group. Otherwise a
            // new row group is added after every subgroup's row groups, so the footer comes after
            // all nested content instead of right under the parent header.
            var footerRowGroup = tableRowGroup1;
            if (group.IsBottomLevel)
            {
                foreach (object item in group.Items)
                {
                    ProcessItem(item, tableRowGroup1);
                }
            }
            else
            {
                foreach (CollectionViewGroup subItem in group.Items)
                {
                    ProcessGroup(subItem, reportTable);
                }
                footerRowGroup = new TableRowGroup();
                reportTable.RowGroups.Add(footerRowGroup);
            }
            TableRow rowGroup2 = new TableRow();
            TableCell cellGrp2 = new TableCell();
            if (columns != null)
            {
                cellGrp2.ColumnSpan = columns.Count();
            }
            // The footer is detached from the template panel for the same single-parent reason as
            // the header. Its inner FooterControl is switched to print rendering, and it gets a
            // small left and top margin.
            UIElement groupFooter = groupStackPanel.Children[2];
            groupStackPanel.Children.RemoveAt(2);
            (groupFooter as FrameworkElement).DataContext = group;
            (((groupFooter as Panel).Children[0] as Border).Child as FooterControl)
                .RenderPrint(true);
            (groupFooter as FrameworkElement).Margin = new Thickness(4, 2, 0, 0);
            cellGrp2.Blocks.Add(new BlockUIContainer(groupFooter));
            rowGroup2.Cells.Add(cellGrp2);
            footerRowGroup.Rows.Add(rowGroup2);
        }

        /// <summary>
        /// The header row of the table most recently built by CreateTable.
        /// </summary>
        private TableRow TableHeaderRow { get; set; }

        private Table CreateTable()
        {
            var reportTable = new Table();
            var dataGrid = this.Report.ReportDataListView;
            // The first row group holds only the header row; data and group row groups are
            // appended after it.
            reportTable.RowGroups.Add(new TableRowGroup());
            this.TableHeaderRow = new TableRow();
            var columns = dataGrid.Columns.Where(c => c.Visibility == System.Windows.Visibility.Visible);
            if (columns != null)
            {
                foreach (DataGridColumn column in columns)
                {
                    var columnTable = new TableColumn();
                    // Column widths are copied from the DataGrid's current ActualWidth in
                    // device-independent pixels.
                    columnTable.Width = new GridLength(column.ActualWidth);
                    reportTable.Columns.Add(columnTable);
                    TableCell cell = new TableCell();
                    // A null Header gives an empty header cell rather than skipping the column, so
                    // header cells stay aligned with the table columns.
                    string headerText = string.Empty;
                    if (column.Header != null)
                    {
                        headerText = column.Header.ToString();
                    }
                    Paragraph paragraph = new Paragraph(new System.Windows.Documents.Run() { Text = headerText });
                    // Only a ReportColumn sets header alignment; other columns keep the
                    // paragraph's default alignment.
                    if (column is ReportColumn)
                    {
                       switch ((column as ReportColumn).ContentAlignment)
                        {
                            case System.Windows.HorizontalAlignment.Left:
                                paragraph.TextAlignment = TextAlignment.Left;
                                break;
                            case System.Windows.HorizontalAlignment.Center:
                                paragraph.TextAlignment = TextAlignment.Center;
                                break;
                            case System.Windows.HorizontalAlignment.Right:
                                paragraph.TextAlignment = TextAlignment.Right;
                                break;                            
                            default:
                                paragraph.TextAlignment = TextAlignment.Left;
                                break;
                        }
                    }
                    cell.Blocks.Add(paragraph);
                    TableHeaderRow.Cells.Add(cell);
                }
            }
            reportTable.RowGroups[0].Rows.Add(TableHeaderRow);
            return reportTable;
        }

        /// <summary>
        /// Returns the cell at the given index in Columns for the item's row, or null when the
        /// row has no container; the row argument is not used.
        /// </summary>
        private static DataGridCell GetCell(DataGrid dataGrid, int row, int column, object item)
        {
            DataGridRow rowContainer = dataGrid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;

            // Without a row container there is nothing to search, so the method returns null
            // without scrolling.
            if (rowContainer != null)
            {
            // Resolve the Presenter
            DataGridCellsPresenter presenter = GetVisualChild(rowContainer);

            // try to get the cell
            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            // A column's cell container may not exist until it is scrolled into view, so the
            // lookup is retried once after scrolling.
            if (cell == null)
            {
                // bring the column into view
                dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);

                // try again to get the cell
                cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            }

            // return the cell
            return cell;
            }
            return null;
        }

        private static DataGridCellsPresenter GetVisualChild(DataGridRow rowContainer)
        {
            return GetVisualChild<DataGridCellsPresenter>(rowContainer);
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first descendant of type T, or null when
        /// none exists.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        private static UIElement CloneUIElement(UIElement element)
        {
            // The XAML round trip produces a new, parentless tree that can be placed in the
            // document while the original stays in the grid.
            return XamlReader.Load(XmlReader.Create(new StringReader(System.Windows.Markup.XamlWriter.Save(element)))) as UIElement;
        }
    }
}
