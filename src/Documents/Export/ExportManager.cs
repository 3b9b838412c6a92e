namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    /// <summary>
    /// Tells which exports the module offers. Excel export is built in (ExcelManager) and PDF
    /// export converts the XPS document (PdfManager); neither needs a plug-in.
    /// </summary>
    public class ExportManager : IExportManager
    {
        private static readonly ExportManager _instance = new ExportManager();

        private ExportManager()
        {
        }

        public static ExportManager Instance
        {
            get { return _instance; }
        }

        public bool IsExportToExcelEnabled
        {
            get { return true; }
        }

        public bool IsExportToPdfEnabled
        {
            get { return true; }
        }

        public string PlugInFilename
        {
            get { return null; }
        }
    }
}
