/*
 * Backs the ribbon of a report window by exposing each ribbon button as an RFCommand property that
 * is created lazily. Each command pairs an execute handler with a can-execute check, and both read
 * the current WorkspaceViewModel and its View. Handlers do one of three things: open a modal
 * dialog owned by the application window (sorting, saving as custom, column visibility and order),
 * forward to the workspace or its report data view model (filters, refresh, e-mail, scaling,
 * shrinking), or write a file whose path comes from GetSaveAsFileName (PDF, XPS, comma- and
 * tab-delimited text). Most export and mail checks combine HasReportData with
 * RFPrintView.IsDocumentReady, so those buttons stay disabled until the report has data and its
 * printable document is built. Selection changes and view loading set PageNumFormat and
 * SelectedRowShading, which hold the ribbon state for page number formatting and row shading.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using VALNEVIK.Huxley.RF.API.Core.Commands;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.Tasks;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Tasks;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Design.Commands;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Reports.ViewModels.CompanyDataAuditor;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Windows;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports
{
    public class ReportsRibbonWindowViewModel : RFRibbonWindowViewModel
    {
        /// <summary>
        /// Backing fields for the ribbon command properties below; each stays null until its
        /// property is first read, then holds the single instance returned to every later read.
        /// </summary>
        private RFCommand _sortReportDataCommand;
        private RFCommand _showAdditionalFiltersCommand;
        private RFCommand _resetFiltersCommand;
        private RFCommand _refreshReportsCommand;
        private RFCommand _saveReportCommand;
        private RFCommand _exportToExcelCommand;
        private RFCommand _exportToPDFCommand;
        private RFCommand _exportToXPSCommand;
        private RFCommand _exportToCSVCommand;
        private RFCommand _exportToTSVCommand;
        private RFCommand _sendMailPDFCommand;
        private RFCommand _sendMailExcelCommand;
        private RFCommand _sendMailXPSCommand;
        private RFCommand _shrinkTo1PageCommand;
        private RFCommand _scaleToPercentCommand;
        private RFCommand _separatePageCommand;
        private RFCommand _showHideReportColumnsCommand;
        private RFCommand _orderReportColumnsCommand;
        private RFCommand _formatPageNumberCommand;
        private RFCommand _showRowShadingCommand;

        /// <summary>
        /// Page number format shown on the ribbon; set from the current selection in
        /// OnSelectionServiceSelectionChanged and left at the enum default when no single format
        /// applies.
        /// </summary>
        private PageNumberFormat _pageNumFormat;
        /// <summary>
        /// Row shading toggle state, seeded from the view's zebra stripe style when the view loads.
        /// </summary>
        private bool _selectedRowShading;

        /// <summary>
        /// Built once in the constructor and consulted by both the Excel export check and the Excel
        /// mail check.
        /// </summary>
        private readonly ExportToExcelValidator _exportToExcelValidator;

        public ReportsRibbonWindowViewModel(IRFApplicationWindow appWindow, IReportWorkspaceViewModel workspaceViewModel, bool isReadOnly)
            : base(appWindow, workspaceViewModel, isReadOnly)
        {
            // The validator is given the export manager singleton here, and the same singleton is
            // passed again on each call in CanExportToExcelCommandExecute.
            _exportToExcelValidator = new ExportToExcelValidator(ExportManager.Instance);
        }

        protected virtual void OnSortReportDataCommandExecuted(RFCommandParam commandParam)
        {
            // Bails out unless a ReportView is showing and a command service is available, because
            // the sorting dialog is built from the workspace and the command service.
            if (WorkspaceViewModel == null || WorkspaceViewModel.View == null)
            {
                return;
            }

            var view = WorkspaceViewModel.View as ReportView;
            if (view == null || CommandService == null)
            {
                return;
            }

            // The dialog receives the workspace as IReportWorkspaceViewModel and is owned by the
            // application window when that window is a WPF Window, so it opens modally over it.
            var dialog = new ReportColumnSortingDialog(WorkspaceViewModel as IReportWorkspaceViewModel, CommandService) { Owner = ApplicationWindow as Window };
            dialog.ShowDialog();
        }

        protected virtual bool CanSortReportDataCommandExecute(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel != null)
            {
                var view = WorkspaceViewModel.View as ReportView;
                // Sorting is offered only for a ReportView whose CanUserSort flag is set; any
                // other view type disables the button.
                return view != null && view.CanUserSort;
            }

            return false;
        }

        protected virtual void OnShowAdditionalFiltersCommandExecuted(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel == null)
            {
                return;
            }

            // Additional filters live on the report data view model rather than on the view, so a
            // workspace whose data model is not IReportDataViewModel does nothing here.
            var viewModel = WorkspaceViewModel.DataViewModel as IReportDataViewModel;
            if (viewModel == null)
            {
                return;
            }

            var view = viewModel.AdditionalFiltersView;
            if (view != null)
            {
                // The filter view is shown with the application window passed in;
                // CanShowAdditionalFiltersCommandExecute keeps the button disabled when no filter
                // view exists.
                view.ShowWindow(ApplicationWindow);
            }
        }

        protected virtual bool CanShowAdditionalFiltersCommandExecute(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel != null)
            {
                var viewModel = WorkspaceViewModel.DataViewModel as IReportDataViewModel;
                return viewModel != null && viewModel.AdditionalFiltersView != null;
            }

            return false;
        }

        protected virtual void OnResetFiltersCommandExecuted(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel == null)
            {
                return;
            }

            var viewModel = WorkspaceViewModel.DataViewModel as IReportDataViewModel;
            if (viewModel != null)
            {
                viewModel.ResetFilters();
            }
        }

        protected virtual bool CanResetFiltersCommandExecute(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel != null && WorkspaceViewModel.DataViewModel != null)
            {
                var viewModel = WorkspaceViewModel.DataViewModel as IReportDataViewModel;
                // Reset is enabled only while the data view model reports HasFilters, so the
                // button greys out once the filters are cleared.
                return viewModel != null && viewModel.HasFilters;
            }

            return false;
        }

        protected virtual void OnRefreshReportsCommandExecuted(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel == null)
            {
                return;
            }

            // track refreshes
            var reportWorkspace = WorkspaceViewModel as IReportWorkspaceViewModel;
            // Tracking runs before the refresh, and it runs whether or not the data view model
            // supports refreshing; it records the report type, the Refresh action and whether the
            // report is custom.
            if (reportWorkspace != null)
            {
                ReportTracker.Track(reportWorkspace.ReportType.ToString(), ReportInvokeAction.Refresh.ToString(), reportWorkspace.IsCustom);
            }

            var viewModel = WorkspaceViewModel.DataViewModel as IReportDataViewModel;
            if (viewModel != null)
            {
                viewModel.RefreshReport();
            }
        }

        protected virtual bool CanRefreshReportsCommandExecute(RFCommandParam commandParam)
        {
            // Unlike the export checks, this one needs no report data, so a report with an empty
            // result can still be refreshed.
            return WorkspaceViewModel != null
                && WorkspaceViewModel.DataViewModel != null
                && WorkspaceViewModel.DataViewModel is IReportDataViewModel;
        }

        protected virtual void OnSaveReportCommandExecuted(RFCommandParam commandParam)
        {
            // Read-only windows cannot save, as in CanSaveReportCommandExecute; repeating the
            // check here means that executing the command directly still does nothing.
            if (IsReadOnly)
            {
                return;
            }

            if (WorkspaceViewModel == null)
            {
                return;
            }

            // Opens the save-as-custom dialog for the current report workspace, modal over the
            // application window.
            var dialog = new ReportSaveAsCustomDialog(WorkspaceViewModel as IReportWorkspaceViewModel) { Owner = ApplicationWindow as Window };
            dialog.ShowDialog();
        }

        protected virtual bool CanSaveReportCommandExecute(RFCommandParam commandParam)
        {
            // Saving needs a writable window and a loaded view, and the workspace must not be a
            // company data auditor summary, which is kept out of saving as a custom report.
            return !IsReadOnly
                && WorkspaceViewModel != null
                && WorkspaceViewModel.View != null
                && !(WorkspaceViewModel is CompanyDataAuditorSummaryWorkspaceViewModel);
        }

        protected virtual void OnShowHideColumnsCommandExecuted(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel == null)
            {
                return;
            }

            // The dialog gets the command service, then the current view as a ReportView; the
            // owner is set before ShowDialog so the dialog stays over the application window.
            ReportColumnsSelectionDialog dialog = new ReportColumnsSelectionDialog(CommandService);
            dialog.SetReportView(WorkspaceViewModel.View as ReportView);
            dialog.Owner = ApplicationWindow as Window;
            dialog.ShowDialog();
        }

        protected virtual bool CanShowHideColumnsCommandExecute(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel != null
                && WorkspaceViewModel.View != null
                && WorkspaceViewModel.View is ReportView
                && (WorkspaceViewModel.View as ReportView).Columns != null)
            {
                // Enabled when at least one column lets the user hide it; a view with no such
                // column disables the button.
                return (WorkspaceViewModel.View as ReportView).Columns.Any(c => c.CanUserHide);
            }

            return false;
        }

        protected virtual void OnOrderColumnsCommandExecuted(RFCommandParam commandParam)
        {
            if (WorkspaceViewModel == null)
            {
                return;
            }

            var dialog = new ReportColumnsReorderDialog(CommandService);
            dialog.SetReportView(WorkspaceViewModel.View as ReportView);
            dialog.Owner = ApplicationWindow as Window;
            dialog.ShowDialog();
        }

        protected virtual bool CanOrderColumnsCommandExecute(RFCommandParam commandParam)
        {
            // Reordering also excludes views implementing INonTableBasedReportView, a condition
            // the show/hide columns check does not have.
            if (WorkspaceViewModel != null
                && WorkspaceViewModel.View != null
                && WorkspaceViewModel.View is ReportView
                && !(WorkspaceViewModel.View is INonTableBasedReportView)
                && (WorkspaceViewModel.View as ReportView).Columns != null)
            {
                // Enabled when any column has CanUserReorder set.
                return (WorkspaceViewModel.View as ReportView).Columns.Any(c => c.CanUserReorder);
            }

            return false;
        }

        protected override void OnPrint_CommandExecuted(RFCommandParam commandParm)
        {
            var reportView = WorkspaceViewModel.View as ReportView;
            if (reportView == null)
            {
                return;
            }

            // The print ticket copies the report view's orientation and media size, so the printed
            // pages use the same layout as the on-screen document.
            var pt = new System.Printing.PrintTicket { PageOrientation = reportView.Orientation, PageMediaSize = reportView.PageMediaSize };
            RFPrintView.Print(pt);
        }

        protected override bool CanPrint_CommandExecute(RFCommandParam commandParam)
        {
            var hasData = false;
            var reportView = WorkspaceViewModel.View as ReportView;
            if (reportView != null)
            {
                hasData = reportView.HasData;
            }
            // Printing needs a ReportView with data, a print view, and at least one generated
            // page; a view that is not a ReportView leaves hasData false.
            return hasData && RFPrintView != null && RFPrintView.HasPages;
        }

        #region ExportToExcel Command

        private void OnExportToExcelCommandExecuted(RFCommandParam param)
        {
            var reportWorkspaceViewModel = WorkspaceViewModel as IReportWorkspaceViewModel;
            // Excel export is delegated to the workspace's SaveAsXLS through the
            // IRFWorkspaceViewModel interface; workspaces that are not report workspaces are
            // ignored.
            if (reportWorkspaceViewModel != null)
            {
                ((IRFWorkspaceViewModel)reportWorkspaceViewModel).SaveAsXLS();
            }
        }

        private bool CanExportToExcelCommandExecute(RFCommandParam param)
        {
            // The validator decides from the workspace, the export manager, whether the report has
            // data and whether the print document is ready; the Excel mail command reuses this
            // same result.
            return _exportToExcelValidator.CanExportToExcel(WorkspaceViewModel, ExportManager.Instance, HasReportData, RFPrintView.IsDocumentReady);
        }

        #endregion


        #region ExportToPDF Command

        private void OnExportToPDFCommandExecuted(RFCommandParam param)
        {
            var view = WorkspaceViewModel.View as RFViewBase;
            if (view != null)
            {
                // A cancelled or blank file choice ends the export before any document is
                // generated.
                string fileName = GetSaveAsFileName("pdf", "PDF File|*.pdf");
                if (fileName.IsBlank()) return;

                var printTicket = new System.Printing.PrintTicket { PageOrientation = view.Orientation, PageMediaSize = view.PageMediaSize };
                // The XPS content is produced by the print view using the view's orientation and
                // media size; PdfManager then converts it and writes the PDF to the chosen path.
                var xpsArray = RFPrintView.GetXps(printTicket);

                var pdfManager = new PdfManager();
                pdfManager.ConvertFromXPS(xpsArray, fileName);
            }
        }

        private bool CanExportToPDFCommandExecute(RFCommandParam parama)
        {
            // PDF export, like XPS export and the PDF and XPS mail commands, needs report data and
            // a finished print document.
            return HasReportData && RFPrintView.IsDocumentReady;
        }

        #endregion

        #region ExportToXPS Command

        private void OnExportToXPSCommandExecuted(RFCommandParam param)
        {
            var view = WorkspaceViewModel.View as RFViewBase;
            if (view != null)
            {
                string fileName = GetSaveAsFileName("xps", "Xps Document|*.xps");
                if (fileName.IsBlank()) return;

                var printTicket = new System.Printing.PrintTicket { PageOrientation = view.Orientation, PageMediaSize = view.PageMediaSize };
                // The XPS file is written directly by the print view, using a ticket built the
                // same way as for printing and PDF export.
                RFPrintView.SaveAsXps(fileName, printTicket);
            }
        }

        private bool CanExportToXPSCommandExecute(RFCommandParam parama)
        {
            return HasReportData && RFPrintView.IsDocumentReady;
        }

        #endregion

        #region ExportToTSV Command

        private void OnExportToTSVCommandExecuted(RFCommandParam param)
        {
            // Tab-delimited output uses the .txt extension; with AddExtension set, a typed name
            // such as Q3 becomes Q3.txt. GetSaveAsFileName returns null both when there is no
            // workspace and when the dialog is cancelled, so one null check covers both cases.
            string fileName = GetSaveAsFileName("txt", "Tab Delimited File|*.txt");
            if (fileName == null) return;

            WorkspaceViewModel.SaveAsTSV(fileName);
        }

        private bool CanExportToTSVCommandExecute(RFCommandParam parama)
        {
            var reportWorkspaceViewModel = WorkspaceViewModel as IReportWorkspaceViewModel;

            // Delimited text exports are disabled for views implementing INonTableBasedReportView,
            // and they also need report data and a ready print document.
            return HasReportData
                && reportWorkspaceViewModel != null && !(((IRFWorkspaceViewModel)reportWorkspaceViewModel).View is INonTableBasedReportView)
                && RFPrintView.IsDocumentReady;
        }

        #endregion

        #region ExportToTXT Command

        private void OnExportToCSVCommandExecuted(RFCommandParam param)
        {
            // Comma-delimited output also defaults to .txt, so the CSV and tab-delimited exports
            // differ only in their filter label and in the workspace method they call.
            string fileName = GetSaveAsFileName("txt", "Comma Delimited File|*.txt");
            if (fileName == null) return;

            WorkspaceViewModel.SaveAsCSV(fileName);
        }


        private bool CanExportToCSVCommandExecute(RFCommandParam parama)
        {
            var reportWorkspaceViewModel = WorkspaceViewModel as IReportWorkspaceViewModel;

            // Same conditions as the tab-delimited export check.
            return HasReportData
                && reportWorkspaceViewModel != null && !(((IRFWorkspaceViewModel)reportWorkspaceViewModel).View is INonTableBasedReportView)
                && RFPrintView.IsDocumentReady;
        }

        #endregion

        #region SendMail PDF Command

        private bool CanSendMailPDFCommandExecute(RFCommandParam commandParam)
        {
            return HasReportData && RFPrintView.IsDocumentReady;
        }

        private void OnSendMailPDFCommandExecuted(RFCommandParam commandParam)
        {
            // Only the attachment type is chosen here; the workspace's SendEmail does the rest.
            WorkspaceViewModel.SendEmail(SendToEmailType.Pdf);
        }
        #endregion

        #region SendMail Excel Command

        private bool CanSendMailExcelCommandExecute(RFCommandParam commandParam)
        {
            // Mailing as Excel is allowed exactly when exporting to Excel is.
            return CanExportToExcelCommandExecute(commandParam);
        }

        private void OnSendMailExcelCommandExecuted(RFCommandParam commandParam)
        {
            WorkspaceViewModel.SendEmail(SendToEmailType.Excel);
        }
        #endregion

        #region SendMail XPS Command

        private bool CanSendMailXPSCommandExecute(RFCommandParam commandParam)
        {
            return HasReportData && RFPrintView.IsDocumentReady;
        }

        private void OnSendMailXPSCommandExecuted(RFCommandParam commandParam)
        {
            WorkspaceViewModel.SendEmail(SendToEmailType.Xps);
        }
        #endregion

        #region SeparatePage Command

        /// <summary>
        /// Always enabled; the handler itself ignores calls that have no view or no parameter.
        /// </summary>
        private static bool CanSeparatePageCommandExecute(RFCommandParam commandParam)
        {
            return true;
        }

        private void OnSeparatePageCommandExecuted(RFCommandParam commandParam)
        {
            if (View == null || commandParam == null || commandParam.Parameter == null)
            {
                return;
            }

            bool result;
            // bool.TryParse accepts only "true" or "false" in any letter case, so a parameter such
            // as "1" or "yes" leaves result false and turns separate pages off.
            bool.TryParse(commandParam.Parameter.ToString(), out result);
            View.IsSeparatePagesDesired = result;

            // The preview is rebuilt so the new page-separation choice shows at once.
            WorkspaceViewModel.ShowPreview();
        }

        #endregion SeparatePage Command

        #region ZoomPage Command

        private void OnScaleToPercentCommandExecuted(RFCommandParam commandParam)
        {
            if (commandParam == null || commandParam.Parameter == null)
            {
                return;
            }
            double result;
            // A parameter that does not parse leaves result at 0. The cast to int truncates, so
            // "75.9" scales to 75 percent. Parsing follows the current culture's number format.
            double.TryParse(commandParam.Parameter.ToString(), out result);
            WorkspaceViewModel.ScalePreviewPage((int)result);
        }

        private bool CanScaleToPercentCommandExecute(RFCommandParam commandParam)
        {
            // Scaling needs generated pages in the print view but does not check for report data.
            return RFPrintView.HasPages;
        }

        #endregion

        #region ShrinkTo1Page Command

        private void OnShrinkTo1PageCommandExecuted(RFCommandParam commandParam)
        {
            WorkspaceViewModel.Shrink1Page();
        }

        private bool CanShrinkTo1PageCommandExecute(RFCommandParam commandParam)
        {
            // Shrinking checks only for report data, not whether the print document is ready.
            return HasReportData;
        }

        #endregion ShrinkTo1Page Command

        private string GetSaveAsFileName(string defaultExt, string filter)
        {
            if (WorkspaceViewModel == null)
            {
                return null;
            }

            // The suggested file name is the custom report name when one is set, otherwise the
            // workspace name; a report saved as Monthly Sales suggests Monthly Sales, to which the
            // dialog adds the default extension.
            var fileNameWithoutExt = !string.IsNullOrEmpty(WorkspaceViewModel.CustomName)
                                     ? WorkspaceViewModel.CustomName
                                     : WorkspaceViewModel.Name;

            var saveFileDialog = new SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = defaultExt,
                Filter = filter,
                Title = "Export report as",
                FileName = fileNameWithoutExt
            };

            // ShowDialog returns a nullable bool; only an explicit true means the user confirmed a
            // file, and both null and false yield null here.
            var result = saveFileDialog.ShowDialog();

            if (result == null || !result.Value)
            {
                return null;
            }

            return saveFileDialog.FileName;
        }

        #region RibbonCommands

        public ICommand SortReportDataCommand
        {
            get
            {
                // Every command property uses the same lazy pattern: the first read creates the
                // RFCommand with its execute and can-execute delegates and stores it, and later
                // reads return the stored instance.
                return _sortReportDataCommand =
                    _sortReportDataCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnSortReportDataCommandExecuted, CanSortReportDataCommandExecute);
            }
        }

        public ICommand ShowAdditionalFiltersCommand
        {
            get
            {
                return _showAdditionalFiltersCommand =
                    _showAdditionalFiltersCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnShowAdditionalFiltersCommandExecuted, CanShowAdditionalFiltersCommandExecute);
            }
        }

        public ICommand ResetFiltersCommand
        {
            get
            {
                return _resetFiltersCommand =
                    _resetFiltersCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnResetFiltersCommandExecuted, CanResetFiltersCommandExecute, true);
            }
        }

        public ICommand RefreshReportsCommand
        {
            get
            {
                return _refreshReportsCommand =
                    _refreshReportsCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnRefreshReportsCommandExecuted, CanRefreshReportsCommandExecute, true);
            }
        }
        
        public ICommand SaveReportCommand
        {
            get
            {
                return _saveReportCommand =
                    _saveReportCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnSaveReportCommandExecuted, CanSaveReportCommandExecute);
            }
        }

        #region ExportToExcel command

        public ICommand ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand =
                    _exportToExcelCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnExportToExcelCommandExecuted, CanExportToExcelCommandExecute);
            }
        }

        #endregion

        #region ExportToPDF command
        public ICommand ExportToPDFCommand
        {
            get
            {
                return _exportToPDFCommand =
                        _exportToPDFCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnExportToPDFCommandExecuted, CanExportToPDFCommandExecute);
            }
        }
        #endregion

        #region ExportToXPS command

        public ICommand ExportToXPSCommand
        {
            get
            {
                return _exportToXPSCommand =
                    _exportToXPSCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnExportToXPSCommandExecuted, CanExportToXPSCommandExecute);
            }
        }

        #endregion

        #region ExportToCSV command
        public ICommand ExportToCSVCommand
        {
            get
            {
                return _exportToCSVCommand =
                    _exportToCSVCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnExportToCSVCommandExecuted, CanExportToCSVCommandExecute);
            }
        }


        #endregion

        #region ExportToTSV command

        public ICommand ExportToTSVCommand
        {
            get
            {
                return _exportToTSVCommand =
                    _exportToTSVCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnExportToTSVCommandExecuted, CanExportToTSVCommandExecute);
            }
        }
        #endregion

        public ICommand SendMailPDFCommand
        {
            get
            {
                return _sendMailPDFCommand =
                    _sendMailPDFCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnSendMailPDFCommandExecuted, CanSendMailPDFCommandExecute);
            }
        }

        public ICommand SendMailExcelCommand
        {
            get
            {
                return _sendMailExcelCommand =
                    _sendMailExcelCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnSendMailExcelCommandExecuted, CanSendMailExcelCommandExecute);
            }
        }

        public ICommand SendMailXPSCommand
        {
            get
            {
                return _sendMailXPSCommand =
                    _sendMailXPSCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnSendMailXPSCommandExecuted, CanSendMailXPSCommandExecute);
            }
        }

        public ICommand ShrinkTo1PageCommand
        {
            get
            {
                return _shrinkTo1PageCommand =
                    _shrinkTo1PageCommand ?? new RFCommand(RFRibbonCommandName.PrintViewChangeLength,
                        OnShrinkTo1PageCommandExecuted, CanShrinkTo1PageCommandExecute);
            }
        }

        public ICommand ScaleToPercentCommand
        {
            get
            {
                return _scaleToPercentCommand =
                    _scaleToPercentCommand ?? new RFCommand(RFRibbonCommandName.PrintViewChangeLength,
                        OnScaleToPercentCommandExecuted, CanScaleToPercentCommandExecute);
            }
        }

        public ICommand SeparatePageCommand
        {
            get
            {
                return _separatePageCommand =
                    _separatePageCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnSeparatePageCommandExecuted, CanSeparatePageCommandExecute);
            }
        }

        public ICommand ShowHideReportColumnsCommand
        {
            get
            {
                return _showHideReportColumnsCommand =
                    _showHideReportColumnsCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnShowHideColumnsCommandExecuted, CanShowHideColumnsCommandExecute);
            }
        }

        public ICommand OrderReportColumnsCommand
        {
            get
            {
                return _orderReportColumnsCommand =
                    _orderReportColumnsCommand ?? new RFCommand(RFRibbonCommandName.SortReportData,
                        OnOrderColumnsCommandExecuted, CanOrderColumnsCommandExecute);
            }
        }

        public ICommand FormatPageNumberCommand
        {
            get
            {
                // Page number formatting and row shading are not handled in this class; their
                // commands go to the inherited OnRFCommandExecuted and CanRFCommandExecute with
                // their own command names, while PageNumFormat and SelectedRowShading hold the
                // matching ribbon state.
                return _formatPageNumberCommand =
                    _formatPageNumberCommand ?? new RFCommand(RFRibbonCommandName.FormatPageNumbers,
                        OnRFCommandExecuted, CanRFCommandExecute);
            }
        }

        public ICommand ShowRowShadingCommand
        {
            get
            {
                return _showRowShadingCommand =
                    _showRowShadingCommand ?? new RFCommand(RFRibbonCommandName.ShowHideRowShading,
                        OnRFCommandExecuted, CanRFCommandExecute);
            }
        }

        #endregion

        #region RFCommandExecutor

        /// <summary>
        /// Current workspace view as a ReportView, or null when there is no workspace or the view
        /// is of another type; the separate-pages members and the separate-page handler read
        /// through it.
        /// </summary>
        protected ReportView View
        {
            get
            {
                if (WorkspaceViewModel == null)
                {
                    return null;
                }

                return WorkspaceViewModel.View as ReportView;
            }
        }

        public bool IsSeparatePagesDesired
        {
            // False when there is no report view, so a bound toggle shows unchecked rather than
            // failing.
            get { return View != null && View.IsSeparatePagesDesired; }
        }

        public Visibility SeparatePagesOptionVisibility
        {
            get
            {
                // The separate-pages option is Collapsed, taking no layout space, unless a report
                // view exists and allows separate pages.
                return View == null || !View.IsSeparatePagesEnabled
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }

        public PageNumberFormat PageNumFormat
        {
            get { return _pageNumFormat; }
            set
            {
                // Skipping equal values avoids raising a change notification each time a selection
                // change lands on the same format.
                if (_pageNumFormat == value)
                {
                    return;
                }

                _pageNumFormat = value;
                RaisePropertyChangedEvent("PageNumFormat");
            }
        }

        public bool SelectedRowShading
        {
            get { return _selectedRowShading; }
            set
            {
                // Unlike PageNumFormat, this raises the notification on every set, even when the
                // value is unchanged.
                _selectedRowShading = value;
                RaisePropertyChangedEvent("SelectedRowShading");
            }
        }

        #endregion

        #region RFRibbonWindowViewModel

        protected override void OnSelectionServiceSelectionChanged(object sender, EventArgs e)
        {
            // The base handler runs first; the page number logic then reacts only to an
            // IRFComponentSelectionService sender with a non-empty selection, and otherwise
            // PageNumFormat keeps its current value.
            base.OnSelectionServiceSelectionChanged(sender, e);

            IRFComponentSelectionService selectionService = sender as IRFComponentSelectionService;
            if (selectionService == null)
                return;

            var selectedItems = selectionService.SelectedComponents();

            var totalCount = selectedItems.Count();
            if (totalCount <= 0)
                return;

            PageNumberFormat format = default(PageNumberFormat);
            var selectedPageNumbers =
                selectedItems.Where(i => i is RFPageNumber);

            var numberOfSelectedPageNumberItems = selectedPageNumbers.Count();
            // When every selected item is a page number, its format is used only if exactly one is
            // selected; two selected page numbers give the default even if their formats match,
            // because the count is of items, not of distinct formats.
            if (totalCount == numberOfSelectedPageNumberItems)
            {
                var pageNumberFormats =
                    selectedPageNumbers.Cast<RFPageNumber>().Select(p => p.PageNumberFormat);
                if (pageNumberFormats.Count() == 1)
                {
                    format = pageNumberFormats.First();
                }

            }
            else
            {
                // With a mixed selection, or no page numbers selected, the format comes from the
                // view as a whole: if header, body and footer together hold exactly one page
                // number, its format is used. For example, a selected label and page number with a
                // single page number in the footer shows that footer number's format.
                var reportView = WorkspaceViewModel.View as ReportView;
                if (reportView != null)
                {
                    var headerPageNumbers = reportView.ViewParts.Header.Children.OfType<RFPageNumber>();
                    var bodyPageNumbers = reportView.ViewParts.Body.Children.OfType<RFPageNumber>();
                    var footerPageNumbers = reportView.ViewParts.Footer.Children.OfType<RFPageNumber>();

                    var fullPageNumberCollection = headerPageNumbers.Union(bodyPageNumbers).Union(footerPageNumbers);
                    if (fullPageNumberCollection.Count() == 1)
                    {
                        format = fullPageNumberCollection.First().PageNumberFormat;
                    }

                }
            }

            // Assigned on every path that reaches here, so a selection that matches no single page
            // number resets the ribbon to the default format.
            PageNumFormat = format;
        }

        protected override void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            base.OnViewLoaded(sender, e);
            if (View != null)
            {
                // The toggle is on only when rows use the Alternate zebra stripe style; any other
                // style turns it off.
                SelectedRowShading = View.RowsZebraStripeStyle == DataRowsZebraStripeStyle.Alternate;
            }
        }

        #endregion

        /// <summary>
        /// True only for a report workspace whose view exists and reports HasData; most export,
        /// mail and shrink checks build on this.
        /// </summary>
        private bool HasReportData
        {
            get
            {
                IReportWorkspaceViewModel reportWorkspaceViewModel = WorkspaceViewModel as IReportWorkspaceViewModel;
                return reportWorkspaceViewModel != null
                       && ((IRFWorkspaceViewModel)reportWorkspaceViewModel).View != null
                       && ((ReportView)((IRFWorkspaceViewModel)reportWorkspaceViewModel).View).HasData;
            }
        }
    }
}
