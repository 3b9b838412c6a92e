/*
 * Provides WPF pieces for viewing and printing reports: an items control that forwards paging to a
 * virtualizing panel found in its template, a page view that zooms through a non-public method
 * found by reflection, a paginator source that wraps a report view, a print preview provider for
 * non-table report views, and a text block that carries a report column. In the provider,
 * ProcessData first fills PageDataList with templated record containers and optional page breaks.
 * OnPageGenerating then consumes that list through the shared _itemIndex cursor, one entry per
 * call, and raises progress or completion events.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using VALNEVIK.Huxley.RF.API.Core.Reports.Interfaces;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Utilities;
using System.Windows.Markup;
using VALNEVIK.Huxley.RF.Core.Presentation.SupportServices;
using System.Windows.Documents;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    #region Document Content Components

    /// <summary>
    /// Its template is expected to hold a ScrollViewer named PART_scrollViewer and an
    /// ItemsPresenter named PART_Presenter whose items panel has a VirtualizingReportPanel named
    /// PART_itemsPanel. Paging and invalidation do nothing until that panel has been found.
    /// </summary>
    public class ReportDocumentItemsControl : ItemsControl
    {
        /// <summary>
        /// Defaults to one column; ZoomFactor defaults to 1.0.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(int), typeof(ReportDocumentItemsControl), new UIPropertyMetadata(1));
        public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(double), typeof(ReportDocumentItemsControl), new UIPropertyMetadata(1.0));
        /// <summary>
        /// The page size is 200 by 400 device-independent units until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register("PageSize", typeof(Size), typeof(ReportDocumentItemsControl), new UIPropertyMetadata(new Size(200, 400)));

        private System.Windows.Controls.ScrollViewer _scrollViewer;
        private VirtualizingReportPanel _reportPanel;

        /// <summary>
        /// Set once the panel lookup has run, even when the lookup returned null, so later Loaded
        /// events skip the search.
        /// </summary>
        private bool _hasFoundReportPanel;

        public ReportDocumentItemsControl()
        {
            Loaded += OnReportDocumentItemsControlLoaded;
        }

        public int Columns
        {
            get
            {
                return (int)GetValue(ColumnsProperty);
            }
            set
            {
                SetValue(ColumnsProperty, value);
            }
        }

        public double ZoomFactor
        {
            get
            {
                return (double)GetValue(ZoomFactorProperty);
            }
            set
            {
                SetValue(ZoomFactorProperty, value);
            }
        }

        public Size PageSize
        {
            get
            {
                return (Size)GetValue(PageSizeProperty);
            }
            set
            {
                SetValue(PageSizeProperty, value);
            }
        }

        /// <summary>
        /// Gives Size.Empty when the template has no PART_scrollViewer of that type or
        /// OnApplyTemplate has not run yet.
        /// </summary>
        public Size ViewPortSize
        {
            get
            {
                if (_scrollViewer != null)
                {
                    return new Size(_scrollViewer.ViewportWidth, _scrollViewer.ViewportHeight);
                }

                return Size.Empty;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as-cast leaves the field null when the part is missing or of another type.
            _scrollViewer = Template.FindName("PART_scrollViewer", this) as System.Windows.Controls.ScrollViewer;
            
          
        }

        private void OnReportDocumentItemsControlLoaded(Object sender, RoutedEventArgs e)
        {
            if (_hasFoundReportPanel)
            {
                return;
            }

            // When the presenter is missing, the handler returns without setting the flag, so the
            // next Loaded event tries again.
            ItemsPresenter presenter = Template.FindName("PART_Presenter", this) as ItemsPresenter;

            if (presenter == null)
            {
                return;
            }

            // The items panel is a template, so the name is resolved within the panel generated
            // for this presenter, with the presenter passed as the templated parent.
            _reportPanel = ItemsPanel.FindName("PART_itemsPanel", presenter) as VirtualizingReportPanel;
            _hasFoundReportPanel = true;
        }

        /// <summary>
        /// Forwards to the panel's PageDown; the call is silently ignored if no panel was found.
        /// </summary>
        public void NavigateToNextPage()
        {
            if (_reportPanel == null)
            {
                return;
            }

            _reportPanel.PageDown();
        }

        public void NavigateToPreviousPage()
        {
            if (_reportPanel == null)
            {
                return;
            }

            _reportPanel.PageUp();
        }

        public void NavigateToLastPage()
        { }

        public void NavigateToFirstPage()
        { }

        public void NavigateToPage(int pageIndex)
        { }

        /// <summary>
        /// Forces the report panel to measure and arrange again, so it lays out pages against
        /// current values.
        /// </summary>
        public void InvalidatePanel()
        {
            if (this._reportPanel == null)
            {
                return;
            }

            this._reportPanel.InvalidateMeasure();
            this._reportPanel.InvalidateArrange();
        }
    }


    public partial class ReportDocumentPageView : System.Windows.Controls.Primitives.DocumentPageView
    {
        private readonly System.Reflection.MethodInfo _setZoomMethodInfo;

        public ReportDocumentPageView()
        {

            InitializeComponent();

            // Searches the runtime type and its bases for a non-public instance method named
            // SetPageZoom; the field stays null if none is found, and SetZoom then does nothing.
            _setZoomMethodInfo = GetType().GetMethod("SetPageZoom", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            //Disable the scaling that is taking place in the base class to size the content to the page.
            this.Stretch = System.Windows.Media.Stretch.UniformToFill;
            // Both directions let the content be scaled up as well as down.
            this.StretchDirection = StretchDirection.Both;
        }

        /// <summary>
        /// Only values above 1.0 are passed on: 1.5 invokes SetPageZoom(1.5), while 1.0 or 0.8
        /// leave the current zoom unchanged.
        /// </summary>
        public void SetZoom(double value)
        {
            if (_setZoomMethodInfo != null && value > 1.0)
            {
                _setZoomMethodInfo.Invoke(this, new object[] { value });
            }
        }
    }

    #endregion Document Content Components

    #region Document Source

    public class ReportDocumentPaginatorSource : global::VALNEVIK.Huxley.RF.Core.Presentation.Documents.RFDocumentPaginatorSource
    {
        /// <summary>
        /// The paginator is built once, from this source and the report, and the DocumentPaginator
        /// property returns that same instance on every read.
        /// </summary>
        public ReportDocumentPaginatorSource(Views.Base.ReportView report) :
            base(report)
        {
            _documentPaginator = new ReportDocumentPaginator(this, report);
        }

        public override System.Windows.Documents.DocumentPaginator DocumentPaginator
        {
            get
            {
                return _documentPaginator;
            }
        }
        ReportDocumentPaginator _documentPaginator;
    }
    #endregion

    #region Print Preview Provider

    /// <summary>
    /// Builds print preview pages for a report view that shows records through a data template
    /// rather than a table.
    /// </summary>
    public class NonTableReportPrintPreviewProvider : ReportPrintPreviewProvider
    {
        private Views.Base.NonTableBasedReportView _view { get; set; }

        private readonly DataTemplate _itemTemplate;
        /// <summary>
        /// Null when all records are printed; otherwise the index of the single record being
        /// printed, which drives the page count and header and footer numbering.
        /// </summary>
        private int? _recordIndex = null;
        private int _totalRecordCount;

        /// <summary>
        /// The item template is read once here, so later changes to the view's template do not
        /// reach the preview.
        /// </summary>
        public NonTableReportPrintPreviewProvider(Views.Base.NonTableBasedReportView reportView, ViewModels.Base.ScaleData scale)
            : base(reportView, scale)
        {
            _view = reportView;
            if (_view != null)
            {
                _itemTemplate = _view.DataItemsControl.ItemTemplate;
            }
        }

        protected override void ProcessData(int? recordIndex = null)
        {
            ListCollectionView collectionView = _view.DataViewModel.DataCollectionView as ListCollectionView;

            // A view that is not a ListCollectionView, or an empty one, adds nothing and leaves
            // the previous record count in place.
            if (collectionView == null || collectionView.Count <= 0)
            {
                return;
            }

            // The count is stored before the template check, so the page total is known even when
            // no template is available.
            _totalRecordCount = collectionView.Count;

            if (_itemTemplate == null)
            {
                return;
            }

            //If a specific record to print is requested, then only that record should be used
            if (recordIndex != null && recordIndex >= 0 && recordIndex < _totalRecordCount)
            {
                _recordIndex = recordIndex;

                object item = collectionView.GetItemAt(recordIndex.Value);

                // LoadContent builds a fresh visual tree on each call, so every record gets its
                // own container; the result is null when the template root is not a
                // FrameworkElement.
                FrameworkElement newContainer = _itemTemplate.LoadContent() as FrameworkElement;
                if (newContainer == null)
                {
                    return;
                }

                // Clicking a record in the preview raises the view's drill-down for that record,
                // and the hand cursor shows that it can be clicked.
                newContainer.MouseDown += new MouseButtonEventHandler(OnDataCellMouseDown);
                newContainer.Cursor = Cursors.Hand;
                newContainer.DataContext = item;

                PageDataList.Add(new PageDataItem { DataItem = item, DataContainer = newContainer });
                return;
            }

            // Cleared so that an earlier single-record request does not change page counting or
            // header and footer numbering.
            _recordIndex = null;

            int i = 0;
            //Loop through all the items in the collection and create some data page items which have
            //Data templates already applied.  This moves the time consuming binding section to the
            //worker thread while keeping the UI thread free to respond to user actions.
            foreach (object item in collectionView)
            {
                FrameworkElement newContainer = _itemTemplate.LoadContent() as FrameworkElement;
                if (newContainer == null)
                {
                    continue;
                }

                newContainer.MouseDown += new MouseButtonEventHandler(OnDataCellMouseDown);
                newContainer.Cursor = Cursors.Hand;
                newContainer.DataContext = item;

                PageDataList.Add(new PageDataItem { DataItem = item, DataContainer = newContainer });

                // With separate pages, a break goes between records but not after the last: 3
                // records give item, break, item, break, item.
                if (_hasSepratePageOption)
                {
                    if (i < (_totalRecordCount - 1))
                        PageDataList.Add(new PageBreakItem());
                }

                i++;
            }
        }

        private void OnDataCellMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            FrameworkElement element = sender as FrameworkElement;

            if (_view != null && element != null)
            {
                _view.RaiseDataDrillDownEvent(new VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs(element.DataContext, (VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportColumn)null));
            }
        }

        protected override void OnPageGenerating(Object sender, PageGeneratingEventArgs e)
        {
            try
            {
                // The usable height is the content area minus header and footer; for example, 1000
                // high with an 80 header and a 60 footer gives 860. Only the width is applied
                // below.
                Size contentAreaOnPageSize = new Size(RptPageSizeInfo.ContentArea.Width, RptPageSizeInfo.ContentArea.Height - (RptPageSizeInfo.HeaderHeight + RptPageSizeInfo.FooterHeight));

                StackPanel panel = e.PagePanel;
                if (panel != null)
                {
                    // In all-records mode the total grows by one per generated page; in
                    // single-record mode it is set to the record count, so headers and footers
                    // show the record's position among all records.
                    if (_recordIndex == null)
                    {
                        TotalPageCount++;
                    }
                    else
                    {
                        TotalPageCount = _totalRecordCount;
                    }

                    panel.Width = contentAreaOnPageSize.Width;

                    FrameworkElement pageHeader = GetPageHeader(e.PageIndex);
                    e.HeaderContainer.Children.Add(pageHeader);

                    FrameworkElement pageFooter = GetPageFooter(e.PageIndex);
                    e.FooterContainer.Children.Add(pageFooter);

                    //Process records into the page container
                    while (_itemIndex < PageDataList.Count)
                    {
                        PageItem dataPageItem = PageDataList[_itemIndex];

                        if (dataPageItem.Container != null)
                        {
                            panel.Children.Add(dataPageItem.Container);
                            dataPageItem.Container.InvalidateVisual();

                            RaisePrintingReportItemEvent(dataPageItem);
                        }

                        if (_itemIndex < (PageDataList.Count - 1))
                        {
                            _itemIndex++;
                            e.HasMorePages = true;
                            break;
                        }
                        else
                        {
                            break;
                        }

                    }

                    if (e.HasMorePages)
                    {
                        // Progress climbs in steps of 10 and wraps from 100 back to 0 (90, 100, 0,
                        // 10 …), so it shows activity rather than a true percentage.
                        if (_generationProgress >= 100)
                        {
                            _generationProgress = 0;
                        }
                        else
                        {
                            _generationProgress += 10;
                        }

                        RaisePrintPreviewGenerationChangedEvent();
                    }
                    else
                    {
                        RaisePrintPreviewGenerationCompletedEvent();
                    }
                }
            }
            catch
            {
                // Any exception ends generation at this page, and no completion event is raised.
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// When printing settings are changed then the pages are reset. 
        /// This method uses the current record index to then generate the headers and footers
        /// that have the ability to be overriden.
        /// </summary>
        public override FrameworkElement GetPageFooter(int pageIndex)
        {
            // In single-record mode the record index replaces the page index; printing record 4
            // gives the footer for index 4, whatever the page.
            return base.GetPageFooter(_recordIndex == null ? pageIndex : (int)_recordIndex);
        }

        /// <summary>
        /// When printing settings are changed then the pages are reset. 
        /// This method uses the current record index to then generate the headers and footers
        /// that have the ability to be overriden.
        /// </summary>
        public override FrameworkElement GetPageHeader(int pageIndex)
        {
            // Uses the same record-index mapping as GetPageFooter.
            return base.GetPageHeader(_recordIndex == null ? pageIndex : (int)_recordIndex);
        }
    }

    #endregion

    #region Datablocks

    /// <summary>
    /// A TextBlock that can carry the report column whose value it shows; Column is null unless it
    /// is set or bound.
    /// </summary>
    public class DataTextBlock : TextBlock
    {
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(Views.Base.ViewComponents.ReportColumn), typeof(DataTextBlock), new UIPropertyMetadata(null));

        public VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportColumn Column
        {
            get => (VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportColumn)GetValue(ColumnProperty);
            set => SetValue(ColumnProperty, value);
        }
    }

    #endregion
}
