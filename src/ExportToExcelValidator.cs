/*
 * Decides whether a report workspace can be exported to Excel, using the export manager's setting,
 * the caller's data and readiness flags, and the view model's view and template name.
 */
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;

namespace VALNEVIK.Huxley.RF.Reports
{
    public class ExportToExcelValidator
    {
        private readonly IExportManager _exportManager;

        public ExportToExcelValidator(IExportManager exportManager)
        {
            _exportManager = exportManager;
        }

        public bool CanExportToExcel(IRFWorkspaceViewModel model, IExportManager exportManager, bool hasReportData, bool isDocumentReady)
        {
            var enabled = false;

            var viewModel = model as IReportWorkspaceViewModel;

            // A null manager falls back to ExportManager.Instance, so the one-argument overload
            // still works when the constructor received null.
            if (exportManager == null)
                exportManager = ExportManager.Instance;

            var exportEnabled = exportManager.IsExportToExcelEnabled;

            // A model that is not an IReportWorkspaceViewModel, a non-table view or an empty
            // template name gives false.
            if (viewModel != null && exportEnabled && hasReportData && isDocumentReady &&
                !(viewModel.View is INonTableBasedReportView) && !string.IsNullOrEmpty(viewModel.ExcelTemplateFilename))
                enabled = true;

            return enabled;
        }

        public bool CanExportToExcel(IReportWorkspaceViewModel workspaceViewModel)
        {
            // Passes true for both flags, so only the manager setting and the view model decide.
            return CanExportToExcel(workspaceViewModel, _exportManager, true, true);
        }
    }
}
