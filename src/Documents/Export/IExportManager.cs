namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    /// <summary>
    /// Defines functionality for object that manage report exports to different formats.
    /// </summary>
    public interface IExportManager
    {
        /// <summary>
        /// Returns whether report can be exported to Excel format.
        /// </summary>
        bool IsExportToExcelEnabled { get; }

        /// <summary>
        /// Returns whether report can be exported to PDF format.
        /// </summary>
        bool IsExportToPdfEnabled { get; }

        /// <summary>
        /// Returns path to PDF plug-in DLL.
        /// </summary>
        string PlugInFilename { get; }
    }
}
