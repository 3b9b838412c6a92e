/*
 * Hosts the on-screen preview of a report. ShowPreview takes a ReportPreviewDocument and
 * subscribes to its paginator; as the paginator reports pages, each page view is wrapped in a
 * framed Border and appended to reportDocumentItemsControl. When generation completes, the
 * progress display turns off and HasPageGenerationCompleted becomes true, and a CommandManager
 * requery lets command states refresh. Printing, XPS saving and XPS byte export all pass the same
 * Paginator to the print system or XpsManager. The zoom and layout methods write the factor to the
 * items control and, except OriginalSize, to the preview document, which rescales its page views.
 */
using System;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Xps;
using VALNEVIK.Huxley.RF.Core.Presentation.Events;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public partial class ReportDocumentViewer
    {
        #region Dependency Properties & Events        

        /// <summary>
        /// Defaults to true. Its change callback ignores the new value and always restores the
        /// generating look (progress text, navy bar, visible cancel button), undoing what
        /// OnCancelClicked set.
        /// </summary>
        public static readonly DependencyProperty ShowProgressProperty =
            DependencyProperty.Register("ShowProgress", typeof(bool), typeof(ReportDocumentViewer), new UIPropertyMetadata(true, OnShowProgressPropertyChanged));

        #endregion

        #region Fields

        /// <summary>
        /// Set after the first page is added, so the items control's page size is taken only once,
        /// from the first page view's paginator.
        /// </summary>
        private bool _hasSizeSet;
        /// <summary>
        /// Source of page views; it also receives each zoom factor so that existing page views
        /// rescale.
        /// </summary>
        private ReportPreviewDocument _previewDocument;
        private bool _hasPageGenerationCompleted;

        private const string CancelingText = "Canceling...";
        private const string ProgressText = "Generating pages:";

        #endregion

        #region Constructor

        public ReportDocumentViewer()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public ReportPreviewDocumentPaginator Paginator { get; private set; }

        #endregion

        #region Public Methods

        public void ShowPreview(ReportPreviewDocument previewDocument)
        {
            //ShowPreview can be called more than once...we need to unsubscribe event from previous paginator
            if (Paginator != null)
            {
                // Detaching from the previous paginator keeps its later page events from adding
                // pages to this viewer after a new document is shown.
                Paginator.PageCountChanged -= OnPaginatorPageCountChanged;
                Paginator.PageGenerationCompleted -= OnPageGenerationCompleted;
                Paginator = null;
            }

            // Ties disposing and cancelling the paginator to the control being unloaded.
            this.Unloaded += UnloadDocumentData;
            HasPageGenerationCompleted = false;
            CommandManager.InvalidateRequerySuggested();

            // Pages from any earlier document are removed before the new ones start arriving.
            reportDocumentItemsControl.Items.Clear();

            _previewDocument = previewDocument;

            // A paginator of any other type leaves the viewer empty, with no subscriptions and
            // ShowProgress unchanged.
            Paginator = previewDocument.DocumentPaginator as ReportPreviewDocumentPaginator;
            if (Paginator == null)
                return;

            ShowProgress = true;
            // Initial page size; AddPageToItemsControl replaces it once with the first page view's
            // paginator size.
            reportDocumentItemsControl.PageSize = Paginator.PageSize;

            Paginator.PageCountChanged += OnPaginatorPageCountChanged;
            Paginator.PageGenerationCompleted += OnPageGenerationCompleted;
        }

        private void OnPageGenerationCompleted(object sender, EventArgs e)
        {
            ShowProgress = false;
            HasPageGenerationCompleted = true;
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnPaginatorPageCountChanged(object sender, EventArgs e)
        {
            var currentPageCount = Paginator.PageCount;
            if (currentPageCount < 0)
                return;

            AddPageToItemsControl(currentPageCount);
        }

        private void AddPageToItemsControl(int index)
        {
            // Indexes below zero or above the paginator's current count are dropped without adding
            // anything.
            if (index < 0 || index > Paginator.PageCount)
                return;

            var reportDocumentPageView = _previewDocument.GetPageView(index);

            if (!_hasSizeSet)
            {
                reportDocumentItemsControl.PageSize = reportDocumentPageView.DocumentPaginator.PageSize;
                _hasSizeSet = true;
            }

            // Each page gets a 1px light-gray border, a 10px margin and a dark-gray drop shadow,
            // so pages sit apart from each other.
            var border = new Border
            {
                Child = reportDocumentPageView,
                SnapsToDevicePixels = true,
                BorderBrush = Brushes.LightGray,
                BorderThickness = new Thickness(1),
                Margin = new Thickness(10),
                Effect = new DropShadowEffect
                {
                    Color = Colors.DarkGray
                }
            };

            reportDocumentItemsControl.Items.Add(border);
            
            // Laying out the page content waits until the page view connects its page; see
            // OnPageViewPageConnected.
            reportDocumentPageView.PageConnected += OnPageViewPageConnected;
        }

        private static void OnPageViewPageConnected(object sender, EventArgs e)
        {
            if (!(sender is DocumentPageView documentPageView))
                return;

            // The handler detaches itself, so each page view is arranged once.
            documentPageView.PageConnected -= OnPageViewPageConnected;
            // If no ReportPrintPreviewPage is found under the page view, ArrangeReportPage does
            // nothing.
            ArrangeReportPage(VisualUtility.FindVisualChild<ReportPrintPreviewPage>(documentPageView),
                documentPageView.DocumentPaginator as ReportPreviewDocumentPaginator);
        }

        private static void ArrangeReportPage(UIElement reportPrintPreviewPage, DocumentPaginator paginator)
        {
            if (reportPrintPreviewPage == null)
                return;

            // Measures and arranges at the paginator's full page size from the top-left corner, so
            // the content lays out at page dimensions whatever the surrounding view's size;
            // UpdateLayout then applies this at once.
            reportPrintPreviewPage.Measure(paginator.PageSize);
            reportPrintPreviewPage.Arrange(new Rect(0, 0, paginator.PageSize.Width, paginator.PageSize.Height));
            reportPrintPreviewPage.UpdateLayout();
        }


        public bool HasPageGenerationCompleted
        {
            get => _hasPageGenerationCompleted;
            // Commands are requeried only when the value actually changes.
            private set
            {
                if (_hasPageGenerationCompleted != value)
                {
                    _hasPageGenerationCompleted = value;
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        public void Print()
        {
            // With no ticket, the print dialog opens with its own default orientation and media
            // size.
            Print(null, null);
        }

        /// <summary>
        /// Only orientation and media size are copied from printTicket into the dialog's ticket;
        /// docType is not read in this method.
        /// </summary>
        internal void Print(PrintTicket printTicket, string docType)
        {
            try
            {
                var dialog = new PrintDialog();
                if (printTicket != null)
                {
                    dialog.PrintTicket.PageOrientation = printTicket.PageOrientation;
                    dialog.PrintTicket.PageMediaSize = printTicket.PageMediaSize;
                }

                // If the dialog is cancelled or closed, nothing is printed.
                if (dialog.ShowDialog() != true)
                    return;

                var writer = PrintQueue.CreateXpsDocumentWriter(dialog.PrintQueue);
                // The write is asynchronous, so Print returns while pages may still be going to
                // the queue.
                writer.WriteAsync(Paginator, dialog.PrintTicket);
            }
            catch (XpsException ex)
            {
                RFLogger.LogError(ex);
            }
            catch (PrintSystemException pex)
            {
                // Any print system failure is shown to the user as an invalid printer name and
                // then logged.
                MessageBox.Show("The Printer name is invalid.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                RFLogger.LogError(pex);
            }
        }

        public void SaveAsXps(string fileName, PrintTicket docPrintTicket)
        {
            try
            {
                // A null ticket makes saving a silent no-op.
                if (docPrintTicket == null) return;
                XpsManager.SaveAsXpsFile(fileName, Paginator, docPrintTicket);
            }
            catch (XpsException ex)
            {
                RFLogger.LogError(ex);
            }
        }

        public byte[] GetXps(PrintTicket docPrintTicket)
        {
            try
            {
                // Returns null both for a null ticket and when conversion throws XpsException, so
                // a caller can't tell the two apart.
                if (docPrintTicket == null) return null;
                return XpsManager.ConvertToXps(Paginator, docPrintTicket);
            }
            catch (XpsException ex)
            {
                RFLogger.LogError(ex);
            }

            return null;
        }

        public void NavigateToNextPage()
        {
            reportDocumentItemsControl.NavigateToNextPage();
        }

        public void NavigateToPreviousPage()
        {
            reportDocumentItemsControl.NavigateToPreviousPage();
        }

        public void NavigateToLastPage()
        {
            reportDocumentItemsControl.NavigateToLastPage();
        }

        public void NavigateToFirstPage()
        {
            reportDocumentItemsControl.NavigateToFirstPage();
        }

        public void NavigateToPage(int pageIndex)
        {
            reportDocumentItemsControl.NavigateToPage(pageIndex);
        }

        /// <summary>
        /// Reads the items control's current factor.
        /// </summary>
        public double Zoom => reportDocumentItemsControl.ZoomFactor;

        public void FitToWidth()
        {
            var viewPort = reportDocumentItemsControl.ViewPortSize;

            // Size.Empty means the viewport has no size yet, so the zoom is left unchanged.
            if (viewPort == Size.Empty)
                return;

            const double pageMargin = 30;
            // Leaves 30 units for margins. For example, a viewport 830 wide and a page 800 wide
            // give (830 - 30) / 800 = 1.0.
            var zoomFactor = (viewPort.Width - pageMargin) / Paginator.PageSize.Width;

            reportDocumentItemsControl.ZoomFactor = zoomFactor;
            _previewDocument.ZoomFactor = zoomFactor;
        }

        public void OriginalSize()
        {
            // Resets the columns and the items control's zoom to 1.0; _previewDocument.ZoomFactor
            // is not changed here.
            reportDocumentItemsControl.Columns = 1;
            reportDocumentItemsControl.ZoomFactor = 1.0;
        }

        public void OnePageAccross()
        {
            // The column count changes even when the viewport has no size and the zoom step below
            // is skipped.
            reportDocumentItemsControl.Columns = 1;

            var viewPort = reportDocumentItemsControl.ViewPortSize;

            if (viewPort == Size.Empty)
                return;

            const double pageMargin = 30;
            // Fits the page height. For example, a viewport 1130 high and a page 1100 high give
            // (1130 - 30) / 1100 = 1.0.
            var zoomFactor = (viewPort.Height - pageMargin) / Paginator.PageSize.Height;

            reportDocumentItemsControl.ZoomFactor = zoomFactor;
            _previewDocument.ZoomFactor = zoomFactor;
        }

        public void TwoPagesSideBySide()
        {
            // Two columns, with the zoom fitted to the page height as in OnePageAccross.
            reportDocumentItemsControl.Columns = 2;

            var viewPort = reportDocumentItemsControl.ViewPortSize;

            if (viewPort == Size.Empty)
                return;

            const double pageMargin = 30;
            var zoomFactor = (viewPort.Height - pageMargin) / Paginator.PageSize.Height;

            reportDocumentItemsControl.ZoomFactor = zoomFactor;
            _previewDocument.ZoomFactor = zoomFactor;
        }

        public void ZoomPages(double zoomFactor)
        {
            // No range check: the factor goes as is to the items control and to the document,
            // which rescales every page view it has created.
            reportDocumentItemsControl.ZoomFactor = zoomFactor;
            _previewDocument.ZoomFactor = zoomFactor;
        }

        #endregion

        #region Dependency Properties and Events

        public bool ShowProgress
        {
            get => (bool)GetValue(ShowProgressProperty);
            set => SetValue(ShowProgressProperty, value);
        }

        private static void OnShowProgressPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            if (!(dependencyObject is ReportDocumentViewer documentViewer))
                return;

            if (documentViewer.txtProgress != null)
                documentViewer.txtProgress.Text = ProgressText;

            if (documentViewer.pageGenerationProgressBar != null)
                documentViewer.pageGenerationProgressBar.Foreground = Brushes.Navy;

            if (documentViewer.btnCancelPageGeneration != null)
                documentViewer.btnCancelPageGeneration.Visibility = Visibility.Visible;
        }

        #endregion

        #region Callbacks

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            // Shows a red canceling state and hides the button so it can't be pressed again. The
            // next ShowProgress change restores the normal look.
            txtProgress.Text = CancelingText;
            pageGenerationProgressBar.Foreground = Brushes.Red;
            btnCancelPageGeneration.Visibility = Visibility.Hidden;
            Paginator.CancelPageGeneration();
        }

        private void UnloadDocumentData(object sender, RoutedEventArgs e)
        {
            // Disposes and cancels the current paginator, then detaches this handler from
            // Unloaded.
            Paginator?.Dispose();
            Paginator?.CancelPageGeneration();
            this.Unloaded -= UnloadDocumentData;
        }

        #endregion
    }
}
