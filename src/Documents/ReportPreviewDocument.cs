/*
 * Wraps a ReportPreviewDocumentPaginator as an IDocumentPaginatorSource and creates page views for
 * it. Every page view handed out is remembered. A ZoomFactor change, through its property
 * callback, rescales all remembered views, and each new view gets the current factor when it is
 * created. DataPageSize gives the area left for data once the header and footer are taken out of
 * the content area.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using System.Windows;
using System.Windows.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Provider;

using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Dialogs;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportPreviewDocument : DependencyObject, IDocumentPaginatorSource
    {
        /// <summary>
        /// Defaults to 1.0, which means no scaling.
        /// </summary>
        public static readonly DependencyProperty ZoomFactorProperty =
            DependencyProperty.Register("ZoomFactor", typeof(double), typeof(ReportPreviewDocument),
            new UIPropertyMetadata(1.0, OnZoomFactorPropertyChanged));

        #region Fields
        private readonly ReportPageSizeInfo _pageSizeInfo;
        public Size DataPageSize
        {
            get
            {
                var headerAndFooterHeight = _pageSizeInfo.HeaderHeight + _pageSizeInfo.FooterHeight;
                // Content area minus the header and footer. For example, a 700x1000 content area
                // with a 50 header and a 30 footer gives 700x920.
                return new Size(_pageSizeInfo.ContentArea.Width, _pageSizeInfo.ContentArea.Height - headerAndFooterHeight);
            }
        }

        /// <summary>
        /// Every view created by GetPageView, kept so that zoom changes reach them.
        /// </summary>
        private readonly List<ReportDocumentPageView> _pageViews = new List<ReportDocumentPageView>();

        #endregion

        #region Constructor

        public ReportPreviewDocument(ReportPrintPreviewProvider reportPrintPreviewProvider, ScaleData scale,
            ReportPageContainerList pageItems, ReportPageSizeInfo pageSizeInfo)        
        {
            _pageSizeInfo = pageSizeInfo;
            // The paginator is created once here; DocumentPaginator has no other setter in this
            // class.
            DocumentPaginator = new ReportPreviewDocumentPaginator(reportPrintPreviewProvider, scale, this, pageItems, pageSizeInfo);
        }

        #endregion

        #region Properties

        public double ZoomFactor
        {
            get => (double)GetValue(ZoomFactorProperty);
            set => SetValue(ZoomFactorProperty, value);
        }

        public DocumentPaginator DocumentPaginator { get; private set; }

        #endregion

        #region Methods

        public void CancelPageGeneration()
        {
            // Does nothing if DocumentPaginator is not a ReportPreviewDocumentPaginator.
            if (!(DocumentPaginator is ReportPreviewDocumentPaginator paginator))
                return;

            paginator.CancelPageGeneration();
        }

        public ReportDocumentPageView GetPageView(int pageIndex)
        {
            var pageView = new ReportDocumentPageView
            {
                DocumentPaginator = DocumentPaginator,
                PageNumber = pageIndex
            };

            _pageViews.Add(pageView);
            // Reapplies the current factor to every view, the new one included, so it starts at
            // the document's zoom.
            Zoom(ZoomFactor);

            return pageView;
        }

        private void Zoom(double zoomFactor)
        {
            foreach (var pageView in _pageViews)
            {
                pageView.SetZoom(zoomFactor);
            }
        }

        #endregion

        #region Dependency Property Callbacks

        private static void OnZoomFactorPropertyChanged(DependencyObject dObj, DependencyPropertyChangedEventArgs args)
        {
            if (!(dObj is ReportPreviewDocument document))
                return;

            // Setting the same value again does not reach this callback, because WPF calls it only
            // when the value actually changes.
            document.Zoom((double)args.NewValue);
        }

        #endregion
    }
}
