/*
 * Turns a report view into a paged print preview. ProcessData fills PageDataList in one pass,
 * while ProcessDataAsync queues the same work on the current dispatcher. Either way the result is
 * a flat, ordered list of group headers, data rows, group footers and page breaks. Page generation
 * then calls OnPageGenerating once per page. It keeps placing list items from the shared
 * _itemIndex cursor until the data area is full, and hands any group header cut off at the break
 * to the next page through _groupHeaderToInsert. Each page header and footer is a fresh clone
 * whose page-number controls bind to TotalPageCount, which grows by one per generated page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Serialization;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Xml.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// Holds the layout state shared by every page: the page item list, the item cursor, the
    /// carried-over group header and the page count.
    /// </summary>
    public class ReportPrintPreviewProvider : IReportPrintPreviewProvider, System.ComponentModel.INotifyPropertyChanged
    {
        public const int NO_PADDING = 0;
        public const int CELL_PADDING = 2;
        public const int PADDING_LEFT_RIGHT = 4;
        private const double DataContainerOffset = 35;

        #region Class Members, Dependency Properties, Routed Events

        #region Fields

        /// <summary>
        /// Stays false when the data grid hides all headers; GetTableHeaderElement then returns an
        /// empty grey bar instead of column titles.
        /// </summary>
        private readonly bool _areColumnHeadersVisibile = true;
        /// <summary>
        /// Set by ProcessData and ProcessDataAsync from whether the collection view has rows;
        /// CreateDocument skips page generation when it is false.
        /// </summary>
        private bool _hasData = true;
        /// <summary>
        /// Cursor into PageDataList that survives between OnPageGenerating calls, so each page
        /// resumes at the first item the previous page did not keep.
        /// </summary>
        protected int _itemIndex;
        /// <summary>
        /// Keyed by grouping depth: entry 0 wraps the data grid's first GroupStyle, entry 1 the
        /// second, and so on, matching the groupIndex passed around during processing.
        /// </summary>
        private readonly Dictionary<int, GroupStyleHelper> GroupStyleHelpers = new Dictionary<int, GroupStyleHelper>();
        /// <summary>
        /// Copied from IsSeparatePagesDesired; when true, PageBreakItems are put between ungrouped
        /// rows and after groups that enable separate pages.
        /// </summary>
        protected readonly bool _hasSepratePageOption;
        /// <summary>
        /// Group header taken off a page at a break; the next OnPageGenerating call adds it
        /// straight after the table header and then clears it.
        /// </summary>
        private FrameworkElement _groupHeaderToInsert;
        /// <summary>
        /// Groups whose headers are added again after a page break, with their depth; adding a
        /// group at a depth already present clears the whole dictionary first.
        /// </summary>
        private readonly Dictionary<CollectionViewGroup, int> RepeatGroupHeaderList = new Dictionary<CollectionViewGroup, int>();
        private int _totalPageCount = 0;
        /// <summary>
        /// Flat ordered list of every item to print; OnPageGenerating reads it in order and
        /// ReportPreviewDocument receives the same instance.
        /// </summary>
        protected ReportPageContainerList PageDataList = new ReportPageContainerList();
        /// <summary>
        /// Progress value sent with PrintPreviewGenerationProgressChanged; it climbs by 10 per page
        /// with more to follow and wraps to 0 after reaching 100.
        /// </summary>
        protected int _generationProgress = 0;
        /// <summary>
        /// Kept between calls and passed by reference to RFViewSerializer.CloneHeaderContainer, so
        /// whatever that call stores here is available when the next page's header is cloned.
        /// </summary>
        private XElement serializedHeader;
        private XElement serializedFooter;
        #endregion

        #region Constructor

        /// <summary>
        /// Takes the sizes of the page, header, data grid and footer for later layout, reads the
        /// separate-page and header-visibility settings, and builds one GroupStyleHelper per
        /// GroupStyle when the report is grouped.
        /// </summary>
        public ReportPrintPreviewProvider(ReportView reportView, ScaleData scale)
        {
            ReportView = reportView;
            Scale = scale;
            RptPageSizeInfo = new ReportPageSizeInfo
            {
                Page = new ContainerSizeInfo(reportView),
                PageHeader = new ContainerSizeInfo((FrameworkElement)reportView.ViewParts.Header),
                DataGrid = new ContainerSizeInfo((Control)reportView.DataListContainer),
                PageFooter = new ContainerSizeInfo((FrameworkElement)reportView.ViewParts.Footer),
                PageBackground = reportView.PageColor,
                Watermark=reportView.Watermark
            };
            _hasSepratePageOption = ReportView.IsSeparatePagesDesired;
            _areColumnHeadersVisibile = ReportView.ReportDataListView.HeadersVisibility != DataGridHeadersVisibility.None;
            // AllColumns keeps hidden columns too, because the group style helpers get the full
            // set; Columns is a lazy query, so it re-checks visibility and display order each time
            // it is enumerated.
            AllColumns = ReportView.ReportDataListView.Columns.OfType<ReportColumn>().ToList();
            Columns = AllColumns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex);
            Groups = ReportView.Groups;
            if (Groups != null && Groups.Count > 0)
            {
                // The counter becomes the dictionary key, so the first GroupStyle serves depth 0,
                // the second depth 1, and so on.
                int counter = 0;
                foreach (GroupStyle style in ReportView.ReportDataListView.GroupStyle)
                {
                    GroupStyleHelpers.Add(counter, new GroupStyleHelper(style, AllColumns));
                    counter++;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the provider's own list rather than a copy, so items added later by queued
        /// dispatcher callbacks show up in it.
        /// </summary>
        public IList<PageItem> GetReportPageDataItems()
        {
            return this.PageDataList;
        }

        #endregion

        #endregion
        #region Properties

        private ReportView ReportView { get; set; }
        private IEnumerable<ReportColumn> Columns { get; set; }
        private ReportGroupCollection Groups { get; set; }
        private IEnumerable<ReportColumn> AllColumns { get; set; }
        protected ReportPageSizeInfo RptPageSizeInfo { get; set; }
        public FixedDocument Document { get; private set; }
        /// <summary>
        /// Raises PropertyChanged only on a real change; RFPageNumber controls bind one-way to
        /// this, so pages made earlier show the new total as each later page is counted.
        /// </summary>
        public int TotalPageCount
        {
            get { return _totalPageCount; }
            set
            {
                if (_totalPageCount != value)
                {
                    _totalPageCount = value;
                    RaisePropertyChanged("TotalPageCount");
                }
            }
        }

        public ScaleData Scale { get; private set; }

        public ReportPreviewDocument ReportPreviewDocument { get; private set; }
        #endregion
        #region Document Creation

        /// <summary>
        /// Asynchronous route: ProcessDataAsync only queues work, so the preview document is built
        /// over a list that the dispatcher keeps filling after this method returns.
        /// PrintPreviewGenerationCompleted is raised here at once. ReportPageGenerationCompleted
        /// comes later, when the paginator reports that it is done.
        /// </summary>
        public ReportPreviewDocument GetDocumentPaginator()
        {
            RaiseReportPageGenerationStarted();
            ProcessDataAsync();
            ReportPreviewDocument = new ReportPreviewDocument(this, Scale, PageDataList, RptPageSizeInfo);
            // The completion handler is only hooked up when the document actually has a paginator;
            // otherwise ReportPageGenerationCompleted is never raised through this path.
            if (ReportPreviewDocument.DocumentPaginator != null)
            {
                ((ReportPreviewDocumentPaginator)ReportPreviewDocument.DocumentPaginator).PageGenerationCompleted+=new EventHandler(ReportPrintPreviewProvider_PageGenerationCompleted);
            }
            RaisePrintPreviewGenerationCompletedEvent();
            return ReportPreviewDocument;
        }

        /// <summary>
        /// Unsubscribes itself first, so a paginator that signals completion again does not raise
        /// ReportPageGenerationCompleted a second time. Removing a new delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        private void ReportPrintPreviewProvider_PageGenerationCompleted(object sender, EventArgs e)
        {
            ReportPreviewDocumentPaginator rpd = sender as ReportPreviewDocumentPaginator;
            if (rpd != null)
            {
                rpd.PageGenerationCompleted -= new EventHandler(ReportPrintPreviewProvider_PageGenerationCompleted);
            }
            RaiseReportPageGenerationCompleted();
        }

        public event EventHandler ReportPageGenerationStarted;

        protected void RaiseReportPageGenerationStarted()
        {
            if (ReportPageGenerationStarted != null)
            {
                ReportPageGenerationStarted(this, EventArgs.Empty);
            }
        }

        public event EventHandler ReportPageGenerationCompleted;

        protected void RaiseReportPageGenerationCompleted()
        {
            if (ReportPageGenerationCompleted != null)
            {
                ReportPageGenerationCompleted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Synchronous route: builds the whole item list first, then lets PageGenerator call
        /// OnPageGenerating for each page. When there is no data, the returned FixedDocument has no
        /// pages and its page size is left unset.
        /// </summary>
        public virtual FixedDocument CreateDocument(int? pageIndex = null)
        {
            ProcessData(pageIndex);

            FixedDocument pagesDocument = new FixedDocument();
            if (_hasData)
            {
                pagesDocument.DocumentPaginator.PageSize = RptPageSizeInfo.PageSize;

                PageGenerator pageGenerator = new PageGenerator(RptPageSizeInfo, pagesDocument, Scale);
                pageGenerator.PageGenerating += OnPageGenerating;
                // Generate keeps raising PageGenerating for as long as the handler sets
                // HasMorePages, one page per call.
                pageGenerator.Generate();
            }
            return pagesDocument;
        }

        /// <summary>
        /// Fills one page. The data area is the content area minus the header and footer heights.
        /// With a scale, the panel is scaled and the area is divided by the scale so that, once
        /// scaled, it still fits. For example, a 700x1000 area with a 100 header and a 50 footer
        /// gives 700x850, and at ScaleX = ScaleY = 0.5 that becomes 1400x1700 unscaled units.
        /// </summary>
        protected virtual void OnPageGenerating(object sender, PageGeneratingEventArgs e)
        {
            try
            {
                StackPanel pagePanel = e.PagePanel;
                if (pagePanel != null)
                {
                    var dataSize = new Size(RptPageSizeInfo.ContentArea.Width,
                                            RptPageSizeInfo.ContentArea.Height -
                                            (RptPageSizeInfo.HeaderHeight + RptPageSizeInfo.FooterHeight));
                    if (Scale != null)
                    {
                        pagePanel.LayoutTransform = new ScaleTransform(Scale.ScaleX, Scale.ScaleY);
                        dataSize = new Size(dataSize.Width * (1 / Scale.ScaleX), dataSize.Height * (1 / Scale.ScaleY));
                    }
                    double height = 0;
                    // Counted once per generated page; the page number bindings read this value as
                    // the total.
                    TotalPageCount++;

                    pagePanel.Width = dataSize.Width;

                    // Header and footer are cloned fresh for each page, with page numbers set to
                    // PageIndex + 1.
                    FrameworkElement headerEl = GetPageHeader(e.PageIndex);
                    e.HeaderContainer.Children.Add(headerEl);

                    FrameworkElement footerEl = GetPageFooter(e.PageIndex);
                    e.FooterContainer.Children.Add(footerEl);


                    // The column header row is repeated at the top of every page, and its measured
                    // height counts against the data area.
                    FrameworkElement tableHeader = GetTableHeaderElement(false);
                    pagePanel.Children.Add(tableHeader);
                    tableHeader.Measure(new Size(dataSize.Width, Double.PositiveInfinity));
                    height += tableHeader.DesiredSize.Height;

                    if (_groupHeaderToInsert != null)
                    {
                        pagePanel.Children.Add(_groupHeaderToInsert);
                        _groupHeaderToInsert = null;
                    }

                    // Remembers where this page began, so the overflow rule never removes the
                    // first item on a page and every page makes progress even when a single row is
                    // taller than the area.
                    int firstItemIndex = _itemIndex;
                    while (_itemIndex < PageDataList.Count)
                    {
                        PageItem item = PageDataList[_itemIndex];
                        if (!(item is PageBreakItem))
                        {
                            // Each item is measured at the page width with unlimited height, and
                            // its desired height is added to the running total before the overflow
                            // check.
                            int currentAddedIndex = pagePanel.Children.Add(item.Container);
                            item.Container.Measure(new Size(dataSize.Width, Double.PositiveInfinity));
                            pagePanel.Measure(new Size(dataSize.Width, Double.PositiveInfinity));
                            item.Container.InvalidateVisual();

                            // Raised before the overflow check, so a row moved to the next page
                            // raises the event again when it is placed there.
                            RaisePrintingReportItemEvent(item);
                            height += item.Container.DesiredSize.Height;

                            // The row that crosses the limit is taken back off this page, unless it
                            // is the first on the page, and the index is not advanced, so the same
                            // item opens the next page.
                            // DataContainerOffset keeps 35 units of the data area in reserve, e.g.
                            // a 600 high area stops filling past 565.
                            if (height > (dataSize.Height - DataContainerOffset) && currentAddedIndex >= 0 && _itemIndex > firstItemIndex)
                            {
                                // When a data row overflows, its group header is carried to the
                                // next page. If the row was first in its group, the header just
                                // before it on this panel is removed too. For example, with
                                // children [tableHeader, groupHeader, row] the row at index 2 goes
                                // first and then the header at index 1. The next page then opens
                                // with the table header, the carried group header and that row.
                                var pageDataItem = PageDataList[_itemIndex] as PageDataItem;
                                if (pageDataItem != null)
                                {
                                    _groupHeaderToInsert = GetGroupHeaderElement(pageDataItem.ParentGroup, pageDataItem.GroupIndex);
                                    if (pageDataItem.IsFirstInGroup)
                                    {
                                        pagePanel.Children.RemoveAt(currentAddedIndex);
                                        currentAddedIndex--;
                                    }
                                }
                                pagePanel.Children.RemoveAt(currentAddedIndex);
                                e.HasMorePages = true;
                                break;
                            }

                            _itemIndex++;
                        }
                        else
                        {
                            // A page break moves past itself and asks for a new page, unless it is
                            // the last item in the list; in that case the loop stops and the
                            // document ends without a blank trailing page.
                            if (_itemIndex < PageDataList.Count - 1)
                            {
                                _itemIndex++;
                                e.HasMorePages = true; // true to create a blank page.
                            }
                            break;
                        }

                    }

                    // Progress wraps rather than tracking a real percentage: 0, 10, …, 100, then 0
                    // again on the next page.
                    if (e.HasMorePages)
                    {
                        _generationProgress = _generationProgress >= 100 ? 0 : _generationProgress + 10;
                        RaisePrintPreviewGenerationChangedEvent();
                    }
                    else
                    {
                        // Raised only on the page that ends the document.
                        RaisePrintPreviewGenerationCompletedEvent();
                    }
                }
            }
            catch
            {
                // Stops the generator from asking for further pages before the exception moves on
                // to the caller.
                e.HasMorePages = false;
                throw;
            }
        }

        protected void RaisePrintPreviewGenerationChangedEvent()
        {
            if (PrintPreviewGenerationProgressChanged != null)
            {
                PrintPreviewGenerationProgressChanged(this, new System.ComponentModel.ProgressChangedEventArgs(_generationProgress, null));
            }
        }

        protected void RaisePrintPreviewGenerationCompletedEvent()
        {
            if (PrintPreviewGenerationCompleted != null)
            {
                PrintPreviewGenerationCompleted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fills PageDataList in one pass. With grouping, it walks each top-level group depth-first
        /// starting at depth 0. Without grouping, it adds one row per item, with a page break
        /// between rows (never after the last) when separate pages are wanted. A view that is not a
        /// ListCollectionView, or that is empty, adds nothing and clears _hasData.
        /// </summary>
        protected virtual void ProcessData(int? recordIndex = null)
        {
            var itemsView = ((IReportDataViewModel)ReportView.DataViewModel).DataCollectionView as ListCollectionView;
            if (itemsView != null && itemsView.Count > 0)
            {
                if (itemsView.Groups != null)
                {
                    foreach (object group in itemsView.Groups)
                    {
                        var collectionGroup = group as CollectionViewGroup;
                        ProcessGroup(collectionGroup, null, 0, 0);
                    }
                }
                else
                {
                    int count = itemsView.Count;
                    int counter = 0;
                    foreach (object dataItem in itemsView)
                    {
                        PageDataList.Add(new PageDataItem
                            {
                                DataItem = dataItem,
                                DataContainer = GetDataItemElement(dataItem, counter, false)
                            });
                        if (_hasSepratePageOption && counter < count - 1)
                        {
                            PageDataList.Add(new PageBreakItem());
                        }
                        counter++;
                    }
                }
                _hasData = true;
            }
            else
            {
                _hasData = false;
            }
        }
        #endregion

        #region Private Methods

        #region Element Creation Methods

        /// <summary>
        /// Adds a group's header, then either its rows or its subgroups recursively, then its
        /// footer, then an optional page break. groupIndex and reportGroupIndex both grow by one
        /// per nesting level, so Groups[reportGroupIndex] is the report's group definition for this
        /// depth.
        /// </summary>
        private void ProcessGroup(CollectionViewGroup group, CollectionViewGroup parantGroup, int groupIndex, int reportGroupIndex)
        {
            if (group == null)
            {
                return;
            }
            ReportGroup rGroup = Groups[reportGroupIndex];
            FrameworkElement groupHeaderEl = GetGroupHeaderElement(group, groupIndex);
            if (groupHeaderEl != null)
            {
                PageDataList.Add(new PageGroupHeaderItem
                    {
                        HeaderContainer = groupHeaderEl,
                        ReportGroupIndex = reportGroupIndex,
                        GroupByPropertyName = rGroup.PropertyName,
                        HasControlTemplate = rGroup.Header != null && rGroup.Header.HasControlTemplate
                    });
                if (rGroup.RepeatGroupHeaderOnSeparatePage)
                {
                    // A new group at a depth already listed clears the dictionary, so it then
                    // holds only the new group until deeper groups are added after it.
                    if (RepeatGroupHeaderList.ContainsValue(groupIndex))
                    {
                        RepeatGroupHeaderList.Clear();
                    }
                    RepeatGroupHeaderList.Add(group, groupIndex);
                }
                groupHeaderEl.MouseDown += groupHeaderEl_MouseDown;
            }

            if (group.IsBottomLevel)
            {
                bool isFirstInGroup = true;
                int index = 0;
                foreach (object item in group.Items)
                {
                    ProcessGroupedDataItem(item, group, groupIndex, isFirstInGroup, index);
                    isFirstInGroup = false;
                    index++;
                }
            }
            else
            {
                foreach (object item in group.Items)
                {
                    var innerGroup = item as CollectionViewGroup;
                    ProcessGroup(innerGroup, group, groupIndex + 1, reportGroupIndex + 1);
                }
            }

            FrameworkElement grpFooterEl = GetGroupFooterElement(group, groupIndex);
            if (grpFooterEl != null)
            {
                PageDataList.Add(new PageGroupFooterItem
                    {
                        FooterContainer = grpFooterEl,
                        ReportGroupIndex = reportGroupIndex,
                        GroupByPropertyName = rGroup.PropertyName,
                        HasControlTemplate = rGroup.Footer != null && rGroup.Footer.HasControlTemplate
                    });
                grpFooterEl.MouseDown += groupFooterEl_MouseDown;
            }

            // A break follows the group unless it is the last child of its parent. A top-level
            // group has no parent, so isLast stays false for it.
            if (_hasSepratePageOption && rGroup != null && rGroup.IsSeparatePagesEnabled)
            {
                bool isLast = false;
                if (parantGroup != null)
                {
                    isLast = parantGroup.Items.Last().Equals(group);
                }
                if (!isLast)
                {
                    PageDataList.Add(new PageBreakItem());
                    // After the break, headers of the groups in the repeat list are added again so
                    // the new page opens with them; these copies carry only the header element,
                    // with no group index or property name.
                    if (RepeatGroupHeaderList.Any())
                    {
                        foreach (KeyValuePair<CollectionViewGroup, int> pair in RepeatGroupHeaderList)
                        {
                            FrameworkElement groupRepeatHeaderEl = GetGroupHeaderElement(pair.Key, pair.Value);
                            if (groupRepeatHeaderEl != null)
                            {
                                PageDataList.Add(new PageGroupHeaderItem
                                    {
                                        HeaderContainer = groupRepeatHeaderEl
                                    });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// rIndex is the row's position inside its own group, so zebra striping starts over in each
        /// group: every group's first row is unshaded.
        /// </summary>
        private void ProcessGroupedDataItem(object item, CollectionViewGroup group, int groupIndex, bool isFirst, int rIndex)
        {
            if (item == null)
            {
                return;
            }

            PageDataList.Add(new PageDataItem
                {
                    DataItem = item,
                    DataContainer = GetDataItemElement(item, rIndex, true),
                    ParentGroup = group,
                    GroupIndex = groupIndex,
                    IsFirstInGroup = isFirst
                });
        }

        /// <summary>
        /// Same result as ProcessData, but every top-level group and every ungrouped row is its own
        /// Background-priority callback on the current dispatcher. This keeps the UI responsive and
        /// lets PageDataList.HasUserCanceled stop the remaining callbacks. _hasData is decided at
        /// once from the view's count, before any item has been added.
        /// </summary>
        protected virtual void ProcessDataAsync(int? recordIndex = null)
        {
            var itemsView = ((IReportDataViewModel)ReportView.DataViewModel).DataCollectionView as ListCollectionView;
            if (itemsView != null && itemsView.Count > 0)
            {
                if (itemsView.Groups != null)
                {
                    foreach (object group in itemsView.Groups)
                    {
                        var collectionGroup = group as CollectionViewGroup;
                        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                            new Action(() =>
                                {
                                    if (!PageDataList.HasUserCanceled)
                                        ProcessGroupAsync(collectionGroup, null, 0, 0);
                                }));
                    }
                }
                else
                {
                    int count = itemsView.Count;
                    int counter = 0;
                    foreach (object item in itemsView)
                    {
                        // Copies taken per iteration, so each queued lambda keeps its own item and
                        // position; capturing counter directly would give every callback its final
                        // value.
                        object dataItem = item;
                        int index = counter;

                        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                            new Action(() =>
                                {
                                    if (PageDataList.HasUserCanceled)
                                    {
                                        return;
                                    }
                                    PageDataList.Add(new PageDataItem
                                        {
                                            DataItem = dataItem,
                                            DataContainer = GetDataItemElement(dataItem, index, true)
                                        });
                                    if (_hasSepratePageOption && index < count - 1)
                                    {
                                        PageDataList.Add(new PageBreakItem());
                                    }
                                }));
                        counter++;
                    }
                }
                _hasData = true;
            }
            else
            {
                _hasData = false;
            }
            // Queued at a lower priority, so it runs after every Background item callback, including
            // those queued by other callbacks, and marks the list as complete.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                    new Action(() => this.PageDataList.RaisePageItemAddOperationCompleted()));


        }

        /// <summary>
        /// Runs inside a dispatcher callback and queues the header, then the rows, then the footer,
        /// all at Background priority. Same-priority work runs first in, first out, so the queue
        /// order matches document order. Subgroups are processed by direct recursion here, which
        /// means their queued items land ahead of this group's footer callback.
        /// </summary>
        private void ProcessGroupAsync(CollectionViewGroup group, CollectionViewGroup parantGroup, int groupIndex, int reportGroupIndex)
        {
            if (group == null)
            {
                return;
            }
            // The report group definition is read now and captured by the header and footer
            // callbacks below.
            ReportGroup rGroup = Groups[reportGroupIndex];
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new Action(() =>
                    {
                        FrameworkElement groupHeaderEl = GetGroupHeaderElement(group, groupIndex);
                        // A missing header only ends this header callback; the group's rows and
                        // footer are still queued separately and still get added.
                        if (groupHeaderEl == null)
                        {
                            return;
                        }
                        PageDataList.Add(new PageGroupHeaderItem
                            {
                                HeaderContainer = groupHeaderEl,
                                ReportGroupIndex = reportGroupIndex,
                                GroupByPropertyName = rGroup.PropertyName,
                                HasControlTemplate = rGroup.Header != null && rGroup.Header.HasControlTemplate
                            });
                        if (rGroup.RepeatGroupHeaderOnSeparatePage)
                        {
                            if (RepeatGroupHeaderList.ContainsValue(groupIndex))
                            {
                                RepeatGroupHeaderList.Clear();
                            }
                            RepeatGroupHeaderList.Add(group, groupIndex);
                        }
                        groupHeaderEl.MouseDown += groupHeaderEl_MouseDown;
                    }));
            if (group.IsBottomLevel)
            {
                bool isFirstInGroup = true;
                int index = 0;
                foreach (object item in group.Items)
                {
                    object item1 = item;
                    // isFirstInGroup and index change after each callback is queued, so they are
                    // copied for each lambda; without the copies every row would see the final
                    // values.
                    bool first = isFirstInGroup;
                    int i = index;
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                        new Action(() =>
                        {
                            if (!PageDataList.HasUserCanceled)
                                ProcessGroupedDataItemAsync(item1, group, groupIndex, first, i);
                        }));
                    isFirstInGroup = false;
                    index++;
                }
            }
            else
            {
                foreach (object item in group.Items)
                {
                    var innerGroup = item as CollectionViewGroup;
                    ProcessGroupAsync(innerGroup, group, groupIndex + 1, reportGroupIndex + 1);
                }
            }
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new Action(() =>
                    {
                        FrameworkElement grpFooterEl = GetGroupFooterElement(group, groupIndex);
                        if (grpFooterEl != null)
                        {
                            PageDataList.Add(new PageGroupFooterItem
                                {
                                    FooterContainer = grpFooterEl,
                                    ReportGroupIndex = reportGroupIndex,
                                    GroupByPropertyName = rGroup.PropertyName,
                                    HasControlTemplate = rGroup.Footer != null && rGroup.Footer.HasControlTemplate
                                });
                            grpFooterEl.MouseDown += groupFooterEl_MouseDown;
                        }
                        if (_hasSepratePageOption && rGroup != null && rGroup.IsSeparatePagesEnabled)
                        {
                            bool isLast = false;
                            if (parantGroup != null)
                            {
                                isLast = parantGroup.Items.Last().Equals(group);
                            }
                            // Besides being last within its parent, a group also counts as last
                            // when it is the last top-level group of the view. This keeps the
                            // final top-level group from ending the document with a page break.
                            // The view is read again when the callback runs.
                            if (!isLast &&  //Check if it is the last group before adding page break
                                (((IReportDataViewModel)ReportView.DataViewModel).DataCollectionView as ListCollectionView).Groups.LastOrDefault().Equals(group))
                            {
                                isLast = true;
                            }
                            if (!isLast)
                            {
                                PageDataList.Add(new PageBreakItem());
                                if (RepeatGroupHeaderList.Any())
                                {
                                    foreach (KeyValuePair<CollectionViewGroup, int> pair in RepeatGroupHeaderList)
                                    {
                                        FrameworkElement groupRepeatHeaderEl = GetGroupHeaderElement(pair.Key, pair.Value);
                                        if (groupRepeatHeaderEl != null)
                                        {
                                            PageDataList.Add(new PageGroupHeaderItem
                                                {
                                                    HeaderContainer = groupRepeatHeaderEl

                                                });
                                        }
                                    }
                                }
                            }
                        }
                    }));
        }

        /// <summary>
        /// Same as ProcessGroupedDataItem; it runs as its own queued callback, and a null item adds
        /// nothing.
        /// </summary>
        private void ProcessGroupedDataItemAsync(object item, CollectionViewGroup group, int groupIndex, bool isFirst, int rIndex)
        {
            if (item == null)
            {
                return;
            }

            PageDataList.Add(new PageDataItem
                {
                    DataItem = item,
                    DataContainer = GetDataItemElement(item, rIndex, true),
                    ParentGroup = group,
                    GroupIndex = groupIndex,
                    IsFirstInGroup = isFirst
                });
        }

        /// <summary>
        /// The footer's DataContext was set to its group by GetGroupFooterElement, which lets the
        /// handler cast it back and report a footer drill-down; Handled stops the click from
        /// bubbling further.
        /// </summary>
        private void groupFooterEl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var footerControl = (FrameworkElement)sender;
            var group = (CollectionViewGroup)footerControl.DataContext;
            ReportView.RaiseDataDrillDownEvent(new ReportGroupFooterDrilldownEventArgs(group, footerControl));
        }
        /// <summary>
        /// Reports a header drill-down for the group in the header's DataContext, passing the
        /// element that was actually clicked.
        /// </summary>
        void groupHeaderEl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var group = (CollectionViewGroup)((FrameworkElement)sender).DataContext;
            ReportView.RaiseDataDrillDownEvent(new ReportGroupHeaderDrilldownEventArgs(group, e.OriginalSource));
        }
        /// <summary>
        /// Returns null for a null group or a negative depth. Any other depth must be a key in
        /// GroupStyleHelpers, one per GroupStyle, or the dictionary indexer throws
        /// KeyNotFoundException. Setting DataContext makes the header's bindings resolve against
        /// this group.
        /// </summary>
        private FrameworkElement GetGroupHeaderElement(CollectionViewGroup group, int groupIndex)
        {
            if (group != null && groupIndex >= 0)
            {
                FrameworkElement element = GroupStyleHelpers[groupIndex].Header;
                element.DataContext = group;
                return element;
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetGroupHeaderElement for the footer of the GroupStyleHelper at this depth, with
        /// the same null and depth rules.
        /// </summary>
        private FrameworkElement GetGroupFooterElement(CollectionViewGroup group, int groupIndex)
        {

            if (group != null && groupIndex >= 0)
            {
                FrameworkElement element = GroupStyleHelpers[groupIndex].Footer;
                element.DataContext = group;
                return element;
            }
            return null;
        }

        /// <summary>
        /// Builds one printed row: a Border holding a horizontal panel of cells, one per visible
        /// column in display order. Cell widths come from ActualWidth when isAsync is true and from
        /// Width.DesiredValue otherwise. Without a ReportView, the row is an empty border.
        /// </summary>
        private FrameworkElement GetDataItemElement(object dataItem, int rowIndex, bool isAsync = true)
        {
            var border = new Border
                         {
                             BorderBrush = Brushes.LightBlue,
                             BorderThickness = new Thickness(0),
                             SnapsToDevicePixels = true,
                         };

            if (ReportView == null)
            {
                return border;
            }

            // With alternate striping, odd row indices get a light grey background at 0.65
            // opacity; rows 0, 1 and 2 leave only row 1 shaded.
            if (ReportView.RowsZebraStripeStyle == DataRowsZebraStripeStyle.Alternate)
            {
                int mod;
                System.Math.DivRem(rowIndex, 2, out mod);
                if (mod != 0)
                {
                    var alternateRowColor = new SolidColorBrush(new Color() { A = 255, R = 242, B = 242, G = 242 }) { Opacity = 0.65 };
                    border.Background = alternateRowColor;
                }
            }

            var p = new StackPanel
                    {
                        Orientation = Orientation.Horizontal, 
                        SnapsToDevicePixels = true,
                    };
            foreach (ReportColumn column in Columns)
            {
                DataGridTextColumn dgColumn = column;
                var cellContainer = new Border
                    {
                        Width=isAsync ? column.ActualWidth: column.Width.DesiredValue,
                        Padding = new Thickness(PADDING_LEFT_RIGHT, 0, PADDING_LEFT_RIGHT, 0), 
                        SnapsToDevicePixels = true,
                    };
                var textBlock = new DataTextBlock
                    {
                        HorizontalAlignment = column.ContentAlignment,
                        DataContext = dataItem,
                        TextAlignment = column.ContentAlignment.ToTextAlignment(),
                        VerticalAlignment = VerticalAlignment.Center,
                        TextWrapping = column.TextWrapping,
                        Column = column,
                        SnapsToDevicePixels = true
                    };
                // Text is bound only when the column's binding is a Binding with a path, otherwise
                // the cell stays empty. The hand cursor and click handler are added only when the
                // view allows drill-down for this column and item.
                var binding = dgColumn.Binding as System.Windows.Data.Binding;
                if (binding != null && binding.Path != null)
                {
                    textBlock.SetBinding(TextBlock.TextProperty, dgColumn.Binding);
                    if (ReportView.IsDataRecordDrilldownEnabled(textBlock.Column.BindingPathName, dataItem))
                    {
                        textBlock.Cursor = Cursors.Hand;
                        textBlock.MouseDown += OnDataCellMouseDown;
                    }
                }
                cellContainer.Child = textBlock;
                p.Children.Add(cellContainer);
            }
            border.Child = p;
            return border;
        }

        /// <summary>
        /// The cell's DataContext is the row's data item, so a click reports that record together
        /// with the cell's column.
        /// </summary>
        private void OnDataCellMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var dt = (DataTextBlock)sender;
            ReportView.RaiseDataDrillDownEvent(new ReportDataRecordDrilldownEventArgs(dt.DataContext, dt.Column));
        }

        /// <summary>
        /// Builds a 25-high light grey bar with a 4-unit bottom margin; it keeps that size even
        /// when headers are hidden, so every page still gives up that space. Column widths follow
        /// the same rule as data rows so headings line up with cells, and a title is empty when
        /// ShowHeader is false or the header is null.
        /// </summary>
        public FrameworkElement GetTableHeaderElement(bool isAsync=true)
        {
            var border = new Border
                         {
                             Margin = new Thickness(0, 0, 0, 4),
                             Background = Brushes.LightGray,
                             Height = 25,
                             SnapsToDevicePixels = true,
                         };
            if (_areColumnHeadersVisibile)
            {
                var dataGridHeaderWrapper = new StackPanel { Orientation = Orientation.Horizontal};
                foreach (ReportColumn column in Columns)
                {
                    DataGridTextColumn dgcolumn = column;
                    //Create a wrapper for the column block so that they are aligned as the datagrid
                    var columnWrapper = new Border
                                        {
                                            Width=isAsync ? column.ActualWidth:column.Width.DesiredValue,
                                            Padding = new Thickness(2, 0, 2, 0),
                                            VerticalAlignment = VerticalAlignment.Center,
                                            SnapsToDevicePixels = true,
                                        };

                    var columnBlock = new TextBlock
                                      {
                                          Text = column.ShowHeader && dgcolumn.Header != null ? dgcolumn.Header.ToString() : string.Empty,
                                          FontWeight = FontWeights.Bold,
                                          FontSize = 12,
                                          FontFamily = new FontFamily("Arial"),
                                          TextAlignment = column.ContentAlignment.ToTextAlignment(),
                                          SnapsToDevicePixels = true,
                                      };
                    columnWrapper.Child = columnBlock;
                    dataGridHeaderWrapper.Children.Add(columnWrapper);
                }
                border.Child = dataGridHeaderWrapper;
            }
            return border;
        }

        /// <summary>
        /// Clones the report header for each page, since one element cannot be shown on several
        /// pages at once. Only RFPageNumber controls that are direct children of the cloned grid
        /// are found. Each gets this page's 1-based number and a one-way binding of its total to
        /// TotalPageCount.
        /// </summary>
        public virtual FrameworkElement GetPageHeader(int pageIndex)
        {
            Grid headerElement = RFViewSerializer.CloneHeaderContainer(ReportView, ref serializedHeader);
            List<global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber> pageNumbers = headerElement.Children.OfType<global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber>().ToList();
            if (pageNumbers.Count > 0)
            {
                foreach (global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber pageNumber in pageNumbers)
                {
                    pageNumber.CurrentPage = pageIndex + 1;
                    pageNumber.SetBinding(global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber.TotalPagesProperty,
                                           new Binding("TotalPageCount")
                                           {
                                               Source = this,
                                               Mode = BindingMode.OneWay
                                           });
                }
            }
            return headerElement;
        }

        /// <summary>
        /// Same as GetPageHeader for the footer clone, with serializedFooter kept between calls;
        /// here the binding uses the property's default mode.
        /// </summary>
        public virtual FrameworkElement GetPageFooter(int pageIndex)
        {
            Grid footerElement = RFViewSerializer.CloneFooterContainer(ReportView, ref serializedFooter);
            List<global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber> pageNumbers = footerElement.Children.OfType<global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber>().ToList();
            if (pageNumbers.Count > 0)
            {
                foreach (global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber pageNumber in pageNumbers)
                {
                    pageNumber.CurrentPage = pageIndex + 1;
                    pageNumber.SetBinding(global::VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFPageNumber.TotalPagesProperty,
                                          new Binding("TotalPageCount")
                                          {
                                              Source = this
                                          });
                }
            }
            return footerElement;
        }
        #endregion
        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public event EventHandler PrintPreviewGenerationCompleted;

        public event PrintPreviewGenerationProgressChangedHandler PrintPreviewGenerationProgressChanged;

        public event PrintingReportItemHandler PrintingReportItem;
        /// <summary>
        /// Maps the item to a ReportDataItemType: data rows report their data item, and group
        /// headers and footers report their container's DataContext. Page breaks and any other item
        /// types raise nothing.
        /// </summary>
        internal void RaisePrintingReportItemEvent(PageItem pageItem)
        {
            if (PrintingReportItem != null)
            {
                var pdi = pageItem as PageDataItem;
                if (pdi != null)
                {
                    PrintingReportItem(this, new PrintingReportItemEventArgs(pdi.DataItem,ReportDataItemType.DataItem, pdi.Container));
                }
                else
                {
                    var phi = pageItem as PageGroupHeaderItem;
                    if (phi != null)
                    {
                        PrintingReportItem(this, new PrintingReportItemEventArgs(phi.Container.DataContext, ReportDataItemType.HeaderItem, phi.Container));
                    }
                    else
                    {
                        var pfi = pageItem as PageGroupFooterItem;
                        if (pfi != null)
                        {
                            PrintingReportItem(this, new PrintingReportItemEventArgs(pfi.Container.DataContext, ReportDataItemType.FooterItem, pfi.Container));
                        }
                    }
                }
            }
        }
    }
}
