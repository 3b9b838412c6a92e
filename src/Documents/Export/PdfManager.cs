/*
 * Converts XPS bytes to a PDF file with Syncfusion. Before each conversion, the library is
 * licensed and set to thread-safe mode. Any failure is shown to the user and logged rather than
 * thrown. The document is closed whether or not saving succeeded.
 */
using Syncfusion.Pdf;
using Syncfusion.XPS;
using VALNEVIK.Huxley.UI.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Text;

namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    public class PdfManager
    {
        public void ConvertFromXPS(byte[] xps, string pdfFilename)
        {
            SyncFusionHelper.LicenseSyncFusion();
            PdfDocument.EnableThreadSafe = true;
            PdfDocument pdfDocument = null;
            try
            {
                XPSToPdfConverter xpsToPdfConverter = new XPSToPdfConverter();
                pdfDocument = xpsToPdfConverter.Convert(xps);
                pdfDocument.Save(pdfFilename);
            }
            catch (Exception ex)
            {
                MessageBoxAlert.ShowErrorMessage(ex, true);
                RFLogger.LogError(ex);
            }
            finally
            {
                pdfDocument?.Close(true);
            }
        }
    }
}
