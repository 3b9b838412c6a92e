using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Base
{
    /// <summary>
    /// This is a helper class which will help to do the following:
    /// 
    /// 1. Create a new window with a fixeddocument
    ///    This window will allow to host a documentviewer and 
    ///    invoke the print preview.
    /// 
    /// 2. Expose a FixedDocument so that the client can set a 
    ///    single page if required and request to print preview
    ///    without the print dialog.
    /// </summary>
    public class PrintPreviewHelper : System.IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Constructor takes input fixeddocument to preview
        /// </summary>
        /// <param name="fixedDocument"></param>
        public PrintPreviewHelper(FixedDocument fixedDocument)
        {
            // The window is borderless, transparent, zero-sized and fully see-through, so it can
            // be shown for layout without the user seeing it.
            DocumentWindow = new Window
            {
                AllowsTransparency = true,
                Background = Brushes.Transparent,
                WindowStyle = WindowStyle.None,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Width = 0,
                Height = 0,
                Opacity = 0
            };
            // Document must be assigned before rendering, because RenderDocumentTemp hands it to
            // the viewer.
            Document = fixedDocument;
            // Rendering happens in the constructor, so the hidden window is already open once the
            // constructor returns. Callers must close or dispose the helper to remove it.
            RenderDocumentTemp();
        }

        /// <summary>
        /// Get a refernce to the FixedDocument
        /// </summary>
        private FixedDocument Document { get; set; }

        /// <summary>
        /// Get a reference to the window
        /// </summary>
        private Window DocumentWindow { get; set; }

        /// <summary>
        /// Create a temporary window and create a viewer 
        /// and pass the fixeddocument.
        /// </summary>
        private void RenderDocumentTemp()
        {
            var documentViewer = new DocumentViewer { Document = Document };
            DocumentWindow.Content = documentViewer;
            // Showing the window lets the DocumentViewer lay out the document's pages.
            DocumentWindow.Show();
        }

        public void Close()
        {
            DocumentWindow.Close();
        }

        /// <summary>
        /// Standard dispose pattern. The window is closed only on an explicit Dispose call, and the
        /// _disposed flag stops a second call from closing it again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Invoke when the class is being disposed
                    this.Close();
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // There is no finalizer, so the hidden window is only closed through Close or Dispose.
            this.Dispose(true);
        }
    }
}
