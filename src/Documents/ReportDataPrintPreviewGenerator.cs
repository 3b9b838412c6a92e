/*
 * Lays out a report for printing by walking the report's data collection (grouped or flat) and
 * placing the realized WPF containers for group headers, rows and group footers, in display order,
 * onto a chain of ReportPrintPage objects. The caller constructs the generator, calls ProcessData,
 * then reads PrintPages. Each new page starts with the grid's column header presenter when one was
 * found, and a new page opens whenever CanAddDataVisual says the current page cannot take the next
 * visual. When separate pages are wanted, group headers on an RFGrid with separation enabled force
 * a page break from the second such header on. On that new page, cached headers of the levels
 * marked for repetition are added again. CurrentPage, _separatePagesMark and _groupHeaderCaches
 * are shared across the recursive group walk, so the order of calls decides placement.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportDataPrintPreviewGenerator
    {
        private ReportView Report { get; set; }

        /// <summary>
        /// Pages in creation order; ProcessData appends here and does not clear it, nor
        /// CurrentPage.
        /// </summary>
        private readonly LinkedList<ReportPrintPage> _lnkLstPages = new LinkedList<ReportPrintPage>();
        private ReportPrintPage CurrentPage { get; set; }

        /// <summary>
        /// Keys are the group levels whose group has RepeatGroupHeaderOnSeparatePage set. Each
        /// value holds the latest header Grid met at that level, or null until one is met.
        /// </summary>
        private readonly Dictionary<int, Grid> _groupHeaderCaches;
        
        private ReportDataGrid MainDataGrid { get; set; }
        private ICollectionView DataCollection { get; set; }
        private DataGridColumnHeadersPresenter TableHeader { get; set; }
        private ReportPageSizeInfo RptPageSizeInfo { get; set; }

        /// <summary>
        /// True only when the report both enables and wants separate pages.
        /// </summary>
        private readonly bool IsSeparatePagesDesired;
        /// <summary>
        /// Counts separation-enabled group headers met during a ProcessData run. The pre-increment
        /// check means the first such header never breaks the page.
        /// </summary>
        private int _separatePagesMark;
        /// <summary>
        /// Index of the last group in Report.Groups with IsSeparatePagesEnabled, or -1 when none
        /// has it.
        /// </summary>
        private readonly int _levelOfSeparated = -1;

        public ReportDataPrintPreviewGenerator(ReportView reportView)
        {
            Report = reportView;
            IsSeparatePagesDesired = Report.IsSeparatePagesEnabled && Report.IsSeparatePagesDesired;
            MainDataGrid = Report.ReportDataListView;
            // ProcessData reads Groups and enumerates this view, so ItemsSource must be an
            // ICollectionView.
            DataCollection = MainDataGrid.ItemsSource as ICollectionView;
            // The first column header presenter found depth-first in the grid's visual tree. When
            // it is null, pages start without a table header.
            TableHeader = GetVisualChild<DataGridColumnHeadersPresenter>(MainDataGrid);
            RptPageSizeInfo = new ReportPageSizeInfo()
                {
                  Page = new ContainerSizeInfo(reportView), 
                  PageHeader = new ContainerSizeInfo(reportView.ViewParts.Header), 
                  DataGrid = new ContainerSizeInfo(reportView.DataListContainer), 
                  PageFooter = new ContainerSizeInfo(reportView.ViewParts.Footer),
                  PageBackground = reportView.PageColor,
                  Watermark = reportView.Watermark
                };
            _groupHeaderCaches = new Dictionary<int, Grid>();
            _levelOfSeparated = -1;
            // Example: with three groups where levels 0 and 1 enable separation and level 2
            // repeats its header, _levelOfSeparated ends as 1 and the cache holds the single key
            // 2.
            for (int i = 0; i < reportView.Groups.Count; i++)
            {
                if (reportView.Groups[i].RepeatGroupHeaderOnSeparatePage)
                {
                    _groupHeaderCaches.Add(i, null);
                }
                if (reportView.Groups[i].IsSeparatePagesEnabled)
                {
                    _levelOfSeparated = i;
                }
            }
        }

        public void ProcessData()
        {
            _separatePagesMark = 0;
            // Groups is null when the view has no grouping; the flat branch then processes rows by
            // index.
            if (DataCollection.Groups != null)
            {
                foreach (object group in DataCollection.Groups)
                {
                    if (group is CollectionViewGroup)
                    {
                        // Top-level groups start at level 0. The recursive overload raises the
                        // level for each nesting step, and that level keys the header cache.
                        ProcessGroup(group as CollectionViewGroup, groupLevel: 0);
                    }
                    else //Data without table header and groups
                    {
                        ProcessItem(group);
                    }
                }
            }
            else
            {
                // The index is passed, not the item, so ProcessItem(int) can generate the row
                // container from a generator position.
                int i = 0;
                foreach (var item in DataCollection)
                {
                    ProcessItem(i);
                    i++;
                }
            }
        }

        private void ProcessGroup(CollectionViewGroup collectionViewGroup)
        {
            // Returns null when no container is realized for the group. Its header and footer are
            // then skipped, but its items are still walked.
            GroupItem groupItem = MainDataGrid.ItemContainerGenerator.ContainerFromItem(collectionViewGroup) as GroupItem;
            if (groupItem != null)
            {
                Grid groupHeader = GetVisualChild<Grid>(groupItem, "PART_headerGrid");
                if (groupHeader != null)
                {
                    ReportPrintPage pageForHeader = null;
                    if (IsSeparatePagesDesired && groupHeader is RFGrid)
                    {
                        var groupHeaderRfGrid = groupHeader as RFGrid;
                        if (groupHeaderRfGrid.IsSeparatePagesEnabled)
                        {
                            // Example: the first enabled header makes the mark 1 and stays on the
                            // current page. The second makes it 2 and gets a fresh page, unless
                            // ToCancelSeparatePages returns true.
                            if (++_separatePagesMark > 1 && !groupHeaderRfGrid.ToCancelSeparatePages(this))
                            {
                                pageForHeader = GetNewPage();
                            }
                        }
                    }
                    if (pageForHeader == null)
                    {
                        pageForHeader = GetCurrentPageForData(groupHeader);
                    }
                    // Even a fresh page may reject the visual; in that case it is dropped rather
                    // than placed.
                    if (pageForHeader.CanAddDataVisual(groupHeader))
                    {
                        pageForHeader.AddDataVisual(groupHeader);
                    }
                }
            }

            if (collectionViewGroup.IsBottomLevel)
            {
                foreach (object item in collectionViewGroup.Items)
                {
                    var itemInfo = new ItemGroupInfo() { DataItem = item, DataGroup = collectionViewGroup };
                    ProcessGroupItem(itemInfo);
                }
            }
            else
            {
                foreach (CollectionViewGroup innerGroup in collectionViewGroup.Items)
                {
                    ProcessGroup(innerGroup);
                }
            }

            if (groupItem != null)
            {
                Grid groupFooter;
                if (collectionViewGroup.IsBottomLevel)
                {
                    groupFooter = GetVisualChild<Grid>(groupItem, "PART_footerGrid");
                }
                else
                {
                    // Footers of non-bottom groups come from GroupStyleGenerator rather than from
                    // a named part of the container.
                    groupFooter = GroupStyleGenerator.GetGroupFooter(groupItem);
                }
                if (groupFooter != null)
                {
                    ReportPrintPage pageForFoter = GetCurrentPageForData(groupFooter);
                    if (pageForFoter.CanAddDataVisual(groupFooter))
                    {
                        pageForFoter.AddDataVisual(groupFooter);
                    }
                }
            }
        }

        private void ProcessGroup(CollectionViewGroup collectionViewGroup, int groupLevel)
        {            
            GroupItem groupItem = MainDataGrid.ItemContainerGenerator.ContainerFromItem(collectionViewGroup) as GroupItem;
            if (groupItem != null)
            {
                Grid groupHeader = GetVisualChild<Grid>(groupItem, "PART_headerGrid");
                if (groupHeader != null)
                {
                    // Stores the newest header for a cached level, so a later page break repeats
                    // the header of the group currently open at that level.
                    if (_groupHeaderCaches.Keys.Contains(groupLevel))
                    {
                        _groupHeaderCaches[groupLevel] = groupHeader;
                    }
                    ReportPrintPage pageForHeader = null;
                    if (IsSeparatePagesDesired && groupHeader is RFGrid)
                    {
                        var groupHeaderRfGrid = groupHeader as RFGrid;
                        if (groupHeaderRfGrid.IsSeparatePagesEnabled)
                        {
                            if (++_separatePagesMark > 1 && !groupHeaderRfGrid.ToCancelSeparatePages(this))
                            {
                                pageForHeader = GetNewPage();
                                //repeat group summary info with header.
                                foreach (Grid summaryGroupHeader in _groupHeaderCaches.Values)
                                {
                                    if (summaryGroupHeader != null
                                        && (summaryGroupHeader != groupHeader || groupLevel < _levelOfSeparated))
                                    {
                                        if (pageForHeader.CanAddDataVisual(summaryGroupHeader))
                                        {
                                            pageForHeader.AddDataVisual(summaryGroupHeader);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (pageForHeader == null)
                    {
                        pageForHeader = GetCurrentPageForData(groupHeader);
                    }

                    // Once separation has started, headers at levels above _levelOfSeparated are
                    // not placed here. They reach a page only through the repeat loop above, when
                    // a forced page break occurs and their level is cached.
                    if (!IsSeparatePagesDesired 
                        || _separatePagesMark < 1 
                        || groupLevel >= _levelOfSeparated)
                    {
                        if (pageForHeader.CanAddDataVisual(groupHeader))
                        {
                            pageForHeader.AddDataVisual(groupHeader);
                        }
                    }
                }
            }

            if (collectionViewGroup.IsBottomLevel)
            {
                foreach (object item in collectionViewGroup.Items)
                {
                    var itemInfo = new ItemGroupInfo() { DataItem = item, DataGroup = collectionViewGroup };
                    ProcessGroupItem(itemInfo);
                }
            }
            else
            {
                // Child groups are one level deeper; this local copy does not affect sibling
                // calls.
                groupLevel++;
                foreach (CollectionViewGroup innerGroup in collectionViewGroup.Items)
                {
                    ProcessGroup(innerGroup, groupLevel);
                }
            }
            if (groupItem != null)
            {
                Grid groupFooter;
                if (collectionViewGroup.IsBottomLevel)
                {
                    groupFooter = GetVisualChild<Grid>(groupItem, "PART_footerGrid");
                }
                else
                {
                    groupFooter = GroupStyleGenerator.GetGroupFooter(groupItem);
                }
                if (groupFooter != null)
                {
                    ReportPrintPage pageForFoter = GetCurrentPageForData(groupFooter);
                    if (pageForFoter.CanAddDataVisual(groupFooter))
                    {
                        pageForFoter.AddDataVisual(groupFooter);
                    }
                }
            }
        }

        private void ProcessGroupItem(ItemGroupInfo itemInfo)
        {
            // Rows without a realized container are skipped.
            FrameworkElement row = MainDataGrid.ItemContainerGenerator.ContainerFromItem(itemInfo.DataItem) as FrameworkElement;
            if (row != null)
            {
                // Unlike GetCurrentPageForData, this page choice repeats the row's group header
                // when the row spills onto a new page.
                ReportPrintPage pageForRow = CreateNewPageAndRepeatGroupHeaderWhenGroupSectionBreakAcrossPages(itemInfo);
                if (pageForRow.CanAddDataVisual(row))
                {
                    pageForRow.AddDataVisual(row);
                }
            }
        }

        private FrameworkElement GetGroupHeader(CollectionViewGroup group)
        {
            GroupItem groupItem = MainDataGrid.ItemContainerGenerator.ContainerFromItem(group) as GroupItem;
            if (groupItem != null)
            {
                return GetVisualChild<Grid>(groupItem, "PART_headerGrid");
            }
            return null;
        }

        /// <summary>
        /// Opens a new page when there is none or the row does not fit. It adds the table header
        /// and the header of the row's own bottom-level group without a fit check, so outer group
        /// headers are not repeated here.
        /// </summary>
        private ReportPrintPage CreateNewPageAndRepeatGroupHeaderWhenGroupSectionBreakAcrossPages(ItemGroupInfo itemInfo)
        {
            FrameworkElement row = MainDataGrid.ItemContainerGenerator.ContainerFromItem(itemInfo.DataItem) as FrameworkElement;
            if (CurrentPage == null || !CurrentPage.CanAddDataVisual(row))
            {
                // Builds the page directly rather than through GetNewPage, so the group header can
                // be added before the page joins the list.
                CurrentPage = new ReportPrintPage(RptPageSizeInfo);
                if (TableHeader != null)
                {
                    CurrentPage.AddDataVisual(TableHeader);
                }

                FrameworkElement groupHeader = GetGroupHeader(itemInfo.DataGroup);
                if (groupHeader != null)
                {
                    CurrentPage.AddDataVisual(groupHeader);
                }
                _lnkLstPages.AddLast(CurrentPage);
            }
            return CurrentPage;
        }

        private void ProcessItem(object dataItem)
        {
            // Uses only an already realized container; ProcessItem(int) generates one instead.
            FrameworkElement uiItem = MainDataGrid.ItemContainerGenerator.ContainerFromItem(dataItem) as FrameworkElement;
            if (uiItem != null)
            {
                ReportPrintPage page = GetCurrentPageForData(uiItem);
                if (page.CanAddDataVisual(uiItem))
                {
                    page.AddDataVisual(uiItem);
                }
            }
        }

        private void ProcessItem(int itemIndex)
        {
            IItemContainerGenerator itemGenerator = MainDataGrid.ItemContainerGenerator;
            GeneratorPosition position = itemGenerator.GeneratorPositionFromIndex(itemIndex);
            DependencyObject uiItemContainer;
            // Passing true lets the generator start at an already realized item. Disposing ends
            // the generation session, which must close before another StartAt.
            using (itemGenerator.StartAt(position, GeneratorDirection.Forward, true))
            {
                bool newlyRealized;
                uiItemContainer = itemGenerator.GenerateNext(out newlyRealized);
                // Applies the grid's container preparation to the generated row before it is
                // measured for the page.
                itemGenerator.PrepareItemContainer(uiItemContainer);
            }
            FrameworkElement uiItemElem = uiItemContainer as FrameworkElement;
            if (uiItemElem != null)
            {
                ReportPrintPage page = GetCurrentPageForData(uiItemElem);
                if (page.CanAddDataVisual(uiItemElem))
                {
                    page.AddDataVisual(uiItemElem);
                }
            }
        }

        private ReportPrintPage GetNewPage()
        {
            // Every new page starts with the column header presenter when one was found. Callers
            // then add group headers themselves, if they need them.
            CurrentPage = new ReportPrintPage(RptPageSizeInfo);
            if (TableHeader != null)
            {
                CurrentPage.AddDataVisual(TableHeader);
            }
            _lnkLstPages.AddLast(CurrentPage);
            return CurrentPage;
        }

        private ReportPrintPage GetCurrentPageForData(FrameworkElement uiObject)
        {
            // Falls back to a fresh page with only the table header. Group headers are not
            // repeated on it.
            if (CurrentPage == null || !CurrentPage.CanAddDataVisual(uiObject))
            {
                CurrentPage = GetNewPage();
            }
            return CurrentPage;
        }

        public IEnumerable<ReportPrintPage> PrintPages
        {
            get
            {
                // Exposes the same list that ProcessData fills, in page order.
                return _lnkLstPages.AsEnumerable();
            }
        }

        /// <summary>
        /// Depth-first pre-order search for the first descendant named name that is also a T. A
        /// name match of another type gives null, and the search goes on into that element's
        /// children.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent, string name) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; ++i)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                if (v is FrameworkElement
                    && (v as FrameworkElement).Name == name)
                {
                    child = (v as T);
                }
                if (child == null)
                {
                    child = GetVisualChild<T>(v, name);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Returns the first descendant of type T in depth-first pre-order, or null when none
        /// exists.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; ++i)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = (v as T);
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
    }

    /// <summary>
    /// Pairs a data item with its bottom-level group, so a page break can repeat that group's
    /// header above the row.
    /// </summary>
    internal class ItemGroupInfo
    {
        public object DataItem { get; set; }
        public CollectionViewGroup DataGroup { get; set; }
    }
}
