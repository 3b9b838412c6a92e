namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using System;

    /// <summary>
    /// Defines requirements for the manager that will handle exporting report to Excel.
    /// </summary>
    public interface IExcelManager : IDisposable
    {
        /// <summary>
        /// Performs Excel rendering for specified report. It can expects a valid 
        /// <see cref="IReportWorkspaceViewModel"/> object, reports without data are not allowed in MFC.
        /// </summary>
        /// <param name="workspaceVm">Report to be rendered in Excel.</param>
        /// <param name="fileName">
        /// If filename is specified (yet back slashes and underscores are allowed ('\', '_')) Excel document will be rendered
        /// as built-in rendering. Otherwise plug-in Excel rendering will be used.
        /// </param>
        /// <returns>
        /// <c>true</c> if data were exported properly, otherwise <c>false</c>
        /// </returns>
        bool Export(IReportWorkspaceViewModel workspaceVm, string fileName = null);
    }
}
