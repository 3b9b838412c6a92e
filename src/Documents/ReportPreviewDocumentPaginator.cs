/*
 * Lays out report items into fixed-size preview pages as they arrive from a page item list. The
 * constructor subscribes to the list's events. Each added item then goes through AddToPage, which
 * starts a page on a page break or when no page exists yet. Otherwise it appends the item's
 * container to the last page's body stack panel and moves the item to a new page when the body
 * grows too tall. GetNewPage builds a page with header, footer and table header, WrapPage puts it
 * on a page-sized Canvas, and PageCount follows the number of pages created. Cancellation is only
 * a flag that the next added item acts on, and completion is reported later on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    // DocumentPaginator exposes methods that retrieve a document's
    // body content pagination.
    public class ReportPreviewDocumentPaginator : DocumentPaginator, IDisposable
    {
        private ReportPageContainerList _pageItems;
        private readonly List<DocumentPage> _pages = new();
        private readonly ReportPageSizeInfo _pageSizeInfo;
        private readonly ReportPreviewDocument _paginatorSource; // Source of DocumentPaginator for the PrintPreviewer
        private readonly ReportPrintPreviewProvider _reportPrintPreviewProvider;
        private readonly ScaleData _scale;
        /// <summary>
        /// Set by CancelPageGeneration and Close and never cleared, so once set, every later item
        /// takes the cancel path.
        /// </summary>
        private bool _cancelationPending;
        /// <summary>
        /// Counts the pages created so far and is also the index given to the next page; each
        /// GetNewPage call is paired with one _pages.Add, so it matches _pages.Count.
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// The body holds the table header first, so the overflow check is skipped until it holds
        /// more than the header and one item. Without this, an item taller than a page would
        /// overflow every new page and AddToPage would recurse without end.
        /// </summary>
        private const int ReservedPageContainerCount = 2;

        public ReportPreviewDocumentPaginator(ReportPrintPreviewProvider reportPrintPreviewProvider, ScaleData scale, ReportPreviewDocument paginatorSource,
            ReportPageContainerList pageItems, ReportPageSizeInfo pageSizeInfo)
        {
            _reportPrintPreviewProvider = reportPrintPreviewProvider;
            _scale = scale;
            _paginatorSource = paginatorSource;
            _pageItems = pageItems;
            _pageSizeInfo = pageSizeInfo;
            SetPageSize();

            // We listen for events on these lists and populate the Pages collection and other properties accordingly.
            _pageItems.PageItemAdded += OnPageItemAdded;
            _pageItems.PageItemAddOperationCompleted += OnPageItemsAddOperationCompleted;
        }

        private void OnPageItemAdded(object sender, ReportPageContainerListChangedEventArgs e)
        {
            var pageItem = e.PageItem;
            if (pageItem == default) return;

            ProcessPageItem(pageItem);
        }

        // If the PageSizeInfo changes, the DataPage size also changes.
        public ReportPageSizeInfo PageSizeInfo => _pageSizeInfo;

        /// <summary>
        /// Height left for rows once header and footer are taken out, e.g. content height 1000,
        /// header 80 and footer 60 give 860.
        /// </summary>
        public Size DataPageSize => new(_pageSizeInfo.ContentArea.Width,
            _pageSizeInfo.ContentArea.Height - (_pageSizeInfo.HeaderHeight + _pageSizeInfo.FooterHeight));


        /// <summary>
        /// Reported as valid even while items are still arriving, so PageCount can grow after a
        /// reader has queried it.
        /// </summary>
        public override bool IsPageCountValid => true;

        public override int PageCount => _pageIndex;

        public override Size PageSize { get; set; }

        public override IDocumentPaginatorSource Source => _paginatorSource;


        private void SetPageSize()
        {
            PageSize = _pageSizeInfo.PageSize;
        }

        private void ProcessPageItem(PageItem pageItem)
        {
            AddToPage(pageItem);
        }

        private void AddToPage(PageItem pageItem)
        {
            // The item that arrives after a cancel request is dropped. The list is flagged as
            // canceled, this paginator unsubscribes, subscribers get a completion that then
            // removes them, and Close detaches from the list. On the next item, _pageItems is null
            // and only the completion is raised.
            if (_cancelationPending)
            {
                if (_pageItems != null)
                {
                    _pageItems.HasUserCanceled = true;
                    _pageItems.PageItemAdded -= OnPageItemAdded;
                    OnPageGenerationCompleted(true);
                    Close();
                }
                else
                {
                    OnPageGenerationCompleted(true);
                }

                return;
            }

            if (_pageItems == null) return;

            if (pageItem is PageBreakItem)
            {
                // Create a new page
                var reportPrintPreviewPage = GetNewPage();
                _pages.Add(WrapPage(reportPrintPreviewPage));
                return;
            }

            var frameworkElement = pageItem.Container;
            if (frameworkElement == null) return;

            // Retrieve the last page
            var lastPage = _pages.LastOrDefault();
            // The first content item creates a page, and the recursive call then finds it as the
            // last page.
            if (lastPage == null)
            {
                var reportPrintPreviewPage = GetNewPage();
                _pages.Add(WrapPage(reportPrintPreviewPage));

                AddToPage(pageItem);
                return;
            }

            // Relies on the layout made by WrapPage: a Canvas whose first child is the preview
            // page, with a StackPanel body; an item is silently dropped if this shape is missing.
            if (lastPage.Visual is not Panel panel) return;

            if (panel.Children[0] is not ReportPrintPreviewPage reportPrintPreviewPage2) return;

            if (reportPrintPreviewPage2.BodyVisual is not StackPanel stackPanel) return;

            var dataPageSize = DataPageSize;
            // The body is scaled, and the available size is divided by the scale, so unscaled
            // items still fill the page, e.g. ScaleX 0.5 and width 600 measure at 1200.
            if (_scale != null)
            {
                stackPanel.LayoutTransform = new ScaleTransform(_scale.ScaleX, _scale.ScaleY);
                dataPageSize = new Size(DataPageSize.Width * (1 / _scale.ScaleX), DataPageSize.Height * (1 / _scale.ScaleY));
            }

            stackPanel.Children.Add(frameworkElement);
            _reportPrintPreviewProvider.RaisePrintingReportItemEvent(pageItem);
            frameworkElement.Measure(new Size(dataPageSize.Width, double.PositiveInfinity));
            frameworkElement.InvalidateVisual();
            frameworkElement.InvalidateArrange();
            // Infinite height makes DesiredSize report the body's full content height, which
            // includes the layout transform, so it is compared with the unscaled data height
            // below.
            stackPanel.Measure(new Size(dataPageSize.Width, double.PositiveInfinity));

            InvalidateAllPages();
            if (stackPanel.Children.Count <= ReservedPageContainerCount) return;

            var height = stackPanel.DesiredSize.Height;

            // With a data height of 860, an item that brings the body to 830 or more is taken off
            // this page. The old page is laid out again without it, and the item is retried on a
            // new page.
            if (height >= DataPageSize.Height - 30)
            {
                stackPanel.Children.Remove(frameworkElement);
                InvalidateReportPage(reportPrintPreviewPage2);

                var newReportPrintPreviewPage = GetNewPage();
                _pages.Add(WrapPage(newReportPrintPreviewPage));

                AddToPage(pageItem);
            }
        }

        /// <summary>
        /// Forces layout of a preview page at the full page size so its header, body and footer
        /// positions reflect the current children.
        /// </summary>
        private void InvalidateReportPage(ReportPrintPreviewPage printPreviewPage)
        {
            if (printPreviewPage == null) return;
            printPreviewPage.Measure(new Size(PageSize.Width, PageSize.Height));
            printPreviewPage.Arrange(new Rect(0, 0, PageSize.Width, PageSize.Height));
        }

        public void InvalidateAllPages()
        {
            foreach (var documentPage in _pages)
            {
                if (documentPage == null || documentPage.Visual == null) continue;

                var reportPrintPreviewPage = VisualUtility.FindVisualChild<ReportPrintPreviewPage>(documentPage.Visual);
                InvalidateReportPage(reportPrintPreviewPage);
            }
        }

        private void OnPageItemsAddOperationCompleted(object sender, EventArgs e)
        {
            OnPageGenerationCompleted(false);
        }

        /// <summary>
        /// BeginInvoke at Background priority defers the work until after higher-priority
        /// dispatcher work such as layout and rendering. The last page is laid out once more before
        /// subscribers hear that generation ended.
        /// </summary>
        private void OnPageGenerationCompleted(bool removeCompletionHandlers)
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                var lastPage =_pages.LastOrDefault();
                if (lastPage != null)
                {
                    var reportPrintPreviewPage = VisualUtility.FindVisualChild<ReportPrintPreviewPage>(lastPage.Visual);
                    InvalidateReportPage(reportPrintPreviewPage);
                }

                if (PageGenerationCompleted != null)
                {
                    PageGenerationCompleted(this, EventArgs.Empty);
                    // Only the cancel path passes true, so subscribers hear of the cancel once and
                    // are then dropped.
                    if (removeCompletionHandlers)
                    {
                        PageGenerationCompleted = null;
                    }
                }
            }));
        }

        public event EventHandler PageCountChanged;

        public event EventHandler PageGenerationCompleted;

        /// <summary>
        /// The page gets the index before the increment, so the first page is 0 and its header and
        /// footer are asked for with the same index. PageCountChanged fires before the count grows,
        /// so handlers reading PageCount see the old value.
        /// </summary>
        private ReportPrintPreviewPage GetNewPage()
        {
            var reportPrintPreviewPage = new ReportPrintPreviewPage(_pageSizeInfo) { SnapsToDevicePixels = true, PageIndex = _pageIndex };
            // header, just a a Border that contains a blank page with optional text
            var header = _reportPrintPreviewProvider.GetPageHeader(_pageIndex);
            header.InvalidateVisual();
            reportPrintPreviewPage.HeaderVisual.Children.Add(header);

            // footer
            var footer = _reportPrintPreviewProvider.GetPageFooter(_pageIndex);
            reportPrintPreviewPage.FooterVisual.Children.Add(footer);

            // table header
            var tableHeader = _reportPrintPreviewProvider.GetTableHeaderElement(true);
            // Measured at data width with unbounded height so the body's later height already
            // includes the header row.
            tableHeader.Measure(new Size(DataPageSize.Width, double.PositiveInfinity));
            tableHeader.InvalidateVisual();

            var bodyVisual = reportPrintPreviewPage.BodyVisual;
            bodyVisual.Children.Add(tableHeader);
            bodyVisual.Measure(new Size(DataPageSize.Width, double.PositiveInfinity));

            reportPrintPreviewPage.Measure(PageSize);
            reportPrintPreviewPage.Arrange(new Rect(0, 0, PageSize.Width, PageSize.Height));

            PageCountChanged?.Invoke(this, EventArgs.Empty);

            _pageIndex++;

            _reportPrintPreviewProvider.TotalPageCount = _pageIndex;
            return reportPrintPreviewPage;
        }

        private DocumentPage WrapPage(UIElement dataPage)
        {
            // The canvas is sized to the full page, and it is the visual that AddToPage and
            // InvalidateAllPages look inside for the preview page.
            var canvas = new Canvas { Children = { dataPage }, Width = PageSize.Width, Height = PageSize.Height };
            canvas.Measure(PageSize);
            canvas.Arrange(new Rect(new Point(0, 0), PageSize));

            // The bleed box and the content box are both the whole page.
            var size = new Rect(PageSize);
            return new DocumentPage(canvas, PageSize, size, size);
        }

        /// <summary>
        /// Only sets a flag; nothing stops until another item is added, since AddToPage is where it
        /// is checked.
        /// </summary>
        internal void CancelPageGeneration()
        {
            _cancelationPending = true;
        }

        /// <summary>
        /// Indexes past the generated pages return null; a negative index reaches the list indexer,
        /// which throws ArgumentOutOfRangeException. Each call lays out the stored canvas again and
        /// wraps the same visual in a new page object.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            if (pageNumber >= _pages.Count)
            {
                return null;
            }


            var visual = _pages[pageNumber].Visual as FrameworkElement;
            if (visual != null)
            {
                visual.Measure(PageSize);
                visual.Arrange(new Rect(0.0, 0.0, PageSize.Width, PageSize.Height));
                visual.Visibility = Visibility.Visible;
            }

            return new ReportDocumentPage(visual, PageSize, new Rect(PageSize), new Rect(PageSize));
        }

        /// <summary>
        /// Detaches both list handlers and nulls _pageItems, which makes later AddToPage calls take
        /// the cancel branch that only raises completion.
        /// </summary>
        private void Close()
        {
            CancelPageGeneration();
            PageCountChanged = null;

            if (_pageItems == null) return;
            _pageItems.PageItemAdded -= OnPageItemAdded;
            _pageItems.PageItemAddOperationCompleted -= OnPageItemsAddOperationCompleted;
            _pageItems = null;
        }

        /// <summary>
        /// Clears the incoming items and the built pages, but _pageIndex is kept, so PageCount
        /// still reports the earlier count.
        /// </summary>
        public void Dispose()
        {
            _pageItems?.Clear();
            _pages?.Clear();
        }
    }
}
