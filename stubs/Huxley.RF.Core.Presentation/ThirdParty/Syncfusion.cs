// Stand-in for the Syncfusion PDF/XPS libraries (Syncfusion.Pdf, Syncfusion.XPS); the real ones need a paid licence.
namespace Syncfusion.Pdf
{
    /// <summary>A PDF document; the stand-in holds no content and writes no file.</summary>
    public class PdfDocument
    {
        /// <summary>Lets documents be used from several threads.</summary>
        public static bool EnableThreadSafe { get; set; }

        public void Save(string fileName)
        {
        }

        public void Close(bool completely)
        {
        }
    }
}

namespace Syncfusion.XPS
{
    using Syncfusion.Pdf;

    /// <summary>XPS to PDF converter; the stand-in converts nothing and returns an empty document.</summary>
    public class XPSToPdfConverter
    {
        public PdfDocument Convert(byte[] xpsDocument)
        {
            return new PdfDocument();
        }
    }
}
