/*
 * Hosts the report print preview and carries out print-view commands against the reportDocViewer
 * element. ShowPrintPreview must run first: it accepts only a ReportPreviewDocument, passes it to
 * the viewer and sets IsDocumentLoaded, which SaveAsXps and GetXps require. Printing and XPS calls
 * pass their ticket cast to PrintTicket, so any other object reaches the viewer as null.
 * Navigation, zoom and layout calls go straight to the viewer.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VALNEVIK.Huxley.RF.API.Core;
using VALNEVIK.Huxley.RF.API.Core.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Design;
using VALNEVIK.Huxley.RF.Reports.Documents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base
{
    /// <summary>
    /// Interaction logic for ReportPrintView.xaml
    /// </summary>
    public partial class ReportPrintView : RFSurfaceGrid, IRFPrintView
    {
        #region private members

        private ReportPreviewDocument _reportDoc;

        /// <summary>
        /// Used as the print job title in Print; set once in the constructor.
        /// </summary>
        private readonly string _documentName;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates instance of ReportPrintView
        /// </summary>
        /// <param name="documentName">Document name to use as part of printing title</param>
        public ReportPrintView(string documentName)
        {
            InitializeComponent();
            Loaded += OnReportPrintViewLoaded;
            _documentName = documentName;
        }

        private void OnReportPrintViewLoaded(object sender, RoutedEventArgs e)
        {
            // Only a direct ScrollViewer parent is adjusted. In any other host the handler does
            // nothing.
            var scrollViewer = Parent as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            // The outer ScrollViewer's scrolling is switched off so it does not scroll the
            // preview, leaving paging and zoom to the viewer.
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            scrollViewer.CanContentScroll = false;
        }

        #endregion

        #region IRFPrintView Members

        public void ShowPrintPreview(IDocumentPaginatorSource document)
        {
            // Any other document type, or null, leaves the current preview, IsDocumentLoaded and
            // HasPages as they were.
            _reportDoc = document as ReportPreviewDocument;
            if (_reportDoc != null)
            {
                var paginator = _reportDoc.DocumentPaginator as ReportPreviewDocumentPaginator;
                if (paginator != null)
                {
                    // HasPages is updated whenever the paginator reports a new page count. It
                    // stays false until the first change.
                    paginator.PageCountChanged += (s,e) =>
                    {
                        HasPages = (paginator.PageCount >= 0);
                    };
                }

                reportDocViewer.ShowPreview(_reportDoc);
                IsDocumentLoaded = true;
            }
        }

        public bool IsDocumentLoaded
        {
            get;
            private set;
        }

        public bool HasPages
        {
            get;
            private set;
        }

        /// <summary>
        /// These capability flags return true whatever the document or current page.
        /// </summary>
        public bool CanGoToPreviousPage
        {
            get
            {
                return true;
            }
        }

        public bool CanGoToNextPage
        {
            get
            {
                return true;
            }
        }

        public bool CanIncreaseZoom
        {
            get
            {
                return true;
            }
        }

        public bool HasValidDocument
        {
            get
            {
                return true;
            }
        }

        public double Zoom
        {
            get
            {
                // Zoom is exposed as a percentage: a viewer zoom of 1.5 reads as 150, and setting
                // 150 calls ZoomPages(1.5).
                return reportDocViewer.Zoom * 100;
            }
            set
            {
                reportDocViewer.ZoomPages((value / 100));
            }
        }

        public bool IsDocumentReady
        {
            get
            {
                // True only after the viewer reports that page generation has finished.
                return (reportDocViewer != null && reportDocViewer.HasPageGenerationCompleted);
            }
        }

        public void Print(object printTicket)
        {
            if (reportDocViewer != null)
            {
                // A ticket that is not a PrintTicket is passed as null.
                reportDocViewer.Print(printTicket as PrintTicket, _documentName);
            }
        }

        public void SaveAsXps(string fileName, object docPrintTicket)
        {
            if (reportDocViewer != null && IsDocumentLoaded)
            {
                reportDocViewer.SaveAsXps(fileName, docPrintTicket as PrintTicket);
            }
        }

        public byte[] GetXps(object docPrintTicket)
        {
            if (reportDocViewer != null && IsDocumentLoaded)
            {
                return reportDocViewer.GetXps(docPrintTicket as PrintTicket);
            }
            // Null when no document has been loaded through ShowPrintPreview.
            return null;
        }

        public void PreviousPage()
        {
            if (reportDocViewer != null)
            {
                reportDocViewer.NavigateToPreviousPage();
            }
        }

        public void NextPage()
        {
            if (reportDocViewer != null)
            {
                reportDocViewer.NavigateToNextPage();
            }
        }

        public void FitToMaxPagesAcross(int pagesAccoss)
        {
            if (reportDocViewer == null)
            {
                return;
            }

            // Exactly 1 selects one page across. Any other value, including 0 or 3, shows two
            // pages side by side.
            if (pagesAccoss == 1)
            {
                reportDocViewer.OnePageAccross();
                return;
            }

            reportDocViewer.TwoPagesSideBySide();
        }

        public void FitToWidth()
        {
            if (reportDocViewer != null)
            {
                reportDocViewer.FitToWidth();
            }
        }

        public override bool CanZoom
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
