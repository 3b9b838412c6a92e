using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// Writes a paginated report as an XPS document, to a file or to memory.
    /// </summary>
    public static class XpsManager
    {
        public static void SaveAsXpsFile(string fileName, DocumentPaginator paginator, PrintTicket printTicket)
        {
            // An existing file is deleted, so the document is written into a new package instead
            // of opening the old one's content.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // Disposing the document closes it and writes the package out to the file.
            using (var xpsDocument = new XpsDocument(fileName, FileAccess.ReadWrite))
            {
                Write(xpsDocument, paginator, printTicket);
            }
        }

        /// <summary>
        /// The XPS document as bytes, for example for the PDF conversion.
        /// </summary>
        public static byte[] ConvertToXps(DocumentPaginator paginator, PrintTicket printTicket)
        {
            using (var stream = new MemoryStream())
            {
                // The package is closed before ToArray, so all of its parts are already in the
                // stream.
                using (var package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite))
                {
                    using (var xpsDocument = new XpsDocument(package))
                    {
                        Write(xpsDocument, paginator, printTicket);
                    }
                }

                return stream.ToArray();
            }
        }

        private static void Write(XpsDocument xpsDocument, DocumentPaginator paginator, PrintTicket printTicket)
        {
            XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
            // Without a ticket the writer uses its own defaults.
            if (printTicket != null)
            {
                writer.Write(paginator, printTicket);
            }
            else
            {
                writer.Write(paginator);
            }
        }
    }
}
