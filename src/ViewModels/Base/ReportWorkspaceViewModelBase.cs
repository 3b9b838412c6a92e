/*
 * Drives a report workspace: it builds the print preview, exports to XPS, PDF, CSV, TSV and Excel,
 * saves the report as a custom report, and e-mails an export as an attachment. ShowPreview queues
 * the preview work on the dispatcher. A print-preview provider or generator lays the report view
 * out as fixed pages, and its events are forwarded as this object's own events and to the report
 * tracker. Page scaling rewrites the view's PageSizeAsPortrait, so every ScaleView must be paired
 * with ScaleViewRevert before the view is scaled again. The delimited and Excel exports bracket
 * their work with a temporary mode change and its revert, and share the fields that record it.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Printing;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Documents;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Win32;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.ApplicationSettings;
using VALNEVIK.Huxley.RF.API.Core.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Documents;
using VALNEVIK.Huxley.RF.Reports.Serialization;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Serialization;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.Core.Services.AppService;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Base
{
    /// <summary>
    /// RV is the concrete report view type and RDVM the data view model type; the DataViewModel and
    /// ReportView properties cast the base members to these, so either is null when the base object
    /// has another type.
    /// </summary>
    public abstract class ReportWorkspaceViewModelBase<RV, RDVM> : RFWorkspaceViewModel<RV, RDVM>, IReportWorkspaceViewModel, IReportExportSource
        where RV : class, IReportView
        where RDVM : class, IReportDataViewModel
    {
        /// <summary>
        /// Receives one start and one end record for each paged preview, keyed by
        /// ReportType.ToString() and IsCustom.
        /// </summary>
        private readonly IReportTracker _reportTracker;
        #region Fields
        private RFViewSerializer _serializer;
        private ReportPrintView _reportPrintView;
        /// <summary>
        /// Set by ExecTempMdChg and cleared by ExecRevertMdChg; it also picks the dispatcher
        /// priority for the delayed exports.
        /// </summary>
        private bool IsModeTemporaryChanged = false;
        private ScrollViewer _documentScrollViewer;
        /// <summary>
        /// Vertical scroll position saved before a temporary mode change, so it can be restored
        /// afterwards; zero means there is nothing to restore.
        /// </summary>
        private Double DocumentScrollViewer_VOffset;
        /// <summary>
        /// Set only by PrepareNonTableBasedReportViewForPrinting; until then
        /// GetNonTableBasedReportPrintDocumentAsync returns null.
        /// </summary>
        private bool _hasAsyncPrintViewPrepared;
        private IReportDataViewModel _reportDataViewModel;
        /// <summary>
        /// Scaling applied by the last ShowPreview, kept so the next call can undo it first;
        /// otherwise ScaleView would take the already scaled page size as the original, and the
        /// scaling would compound.
        /// </summary>
        private ScaleData _previewScaledData;
        #endregion

        #region Construction
        
        /// <summary>
        /// A null tracker is replaced by a new ReportTracker. The Excel indent defaults set here
        /// are overwritten by any later assignment through the public properties.
        /// </summary>
        protected ReportWorkspaceViewModelBase(IRFServiceContext context, RFDataParameterCollection dataParameters, IReportTracker reportTracker = null)
            : base(context, dataParameters)
        {
            _reportTracker = (reportTracker == null) ? new ReportTracker() : reportTracker;
            ExcelDetailIndent = 0;
            ExcelGroupHeaderP13Indent = true;
            // The first read subscribes to RebindingNeeded, so a refresh rebinds the view.
            _ = ReportDataViewModel;
        }

        /// <summary>
        /// For the reports whose workspace is given only its parameters; they run without a
        /// service context.
        /// </summary>
        protected ReportWorkspaceViewModelBase(RFDataParameterCollection dataParameters)
            : this((IRFServiceContext)null, dataParameters)
        {
        }

        /// <summary>
        /// This overload assigns no Excel settings and does not read ReportDataViewModel, so the
        /// rebind subscription is made only on the first read of that property.
        /// </summary>
        protected internal ReportWorkspaceViewModelBase(IRFServiceContext context, IMessageBoxAlert messageBoxAlert, IReportTracker reportTracker = null)
            : base(context, messageBoxAlert)
        {
            _reportTracker = (reportTracker == null) ? new ReportTracker() : reportTracker;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Once true, it stays true for the life of this object.
        /// </summary>
        public bool LoadCancelled { get; private set; }

        /// <summary>
        /// Sets the flag before releasing the preview state, so code that checks LoadCancelled
        /// afterwards sees the cancel.
        /// </summary>
        public void CancelLoad()
        {
            LoadCancelled = true;
            CleanObjects();
        }

        /// <summary>
        /// Releases the preview state: the page items are cleared and then dropped, the rebind
        /// handler is detached, and any page generation still running is cancelled before the base
        /// cleanup runs.
        /// </summary>
        public override void CleanObjects()
        {
            if (ReportPageDataItems != null)
            {
                ReportPageDataItems.Clear();
            }
            ReportPageDataItems = null;

            // If the lazy property has not been read before, this read subscribes and the next
            // line unsubscribes at once, so no handler is left attached either way.
            if(this.ReportDataViewModel != null)
            {
                ReportDataViewModel.RebindingNeeded -= OnDataViewModel_RebindingNeeded;
            }

            // The provider is dropped only when it has a preview document; without one,
            // ReportPrintPreview keeps its value.
            if (this.ReportPrintPreview != null && this.ReportPrintPreview.ReportPreviewDocument != null)
            {
                this.ReportPrintPreview.ReportPreviewDocument.CancelPageGeneration();
                this.ReportPrintPreview = null;
            }

            base.CleanObjects();
        }

        /// <summary>
        /// Created on first use and then reused.
        /// </summary>
        protected override RFViewSerializer Serializer => _serializer ?? (_serializer = new ReportSerializer(this));


        public override void ShowPreview(ViewMode viewMode)
        {
            ShowPreview();
        }


        /// <summary>
        /// Non-table views keep the base print view. All other views get one ReportPrintView, named
        /// after CustomName at the moment of first use and cached from then on.
        /// </summary>
        public override IRFPrintView PrintView
        {
            get
            {
                if (this.View is INonTableReportView || this.View is INonTableBasedReportView)
                {
                    return base.PrintView;
                }
                return _reportPrintView ?? (_reportPrintView = new ReportPrintView(CustomName));
            }
        }

        protected ReportPrintPreviewProvider ReportPrintPreview { get; set; }


        /// <summary>
        /// Returns at once; the work runs later on the current thread's dispatcher at Background
        /// priority, so callers that need the finished preview must pump the dispatcher, as
        /// SaveAsXps does.
        /// </summary>
        public override void ShowPreview()
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                                                     new Action(() =>
                                                     {
                                                         if (ReportPreviewGenerationStarted != null)
                                                         {
                                                             ReportPreviewGenerationStarted(this, EventArgs.Empty);
                                                         }

                                                         this.ReportView.Mode = ViewMode.Preview;

                                                         if (this.ReportView is INonTableReportView)
                                                         {
                                                             this.ShowPreviewForNonTableReportView();

                                                         }
                                                         else
                                                         {

                                                             // Reverts the scaling left by an earlier preview
                                                             // before applying the current
                                                             // PrintingScalePercentage.
                                                             if (_previewScaledData != null)
                                                             {
                                                                 ScaleViewRevert(this.ReportView, _previewScaledData);
                                                                 _previewScaledData = null;
                                                             }
                                                             ScaleData scaledData = null;
                                                             if (HasScaling)
                                                             {
                                                                 scaledData = ScaleView(this.ReportView);
                                                                 _previewScaledData = scaledData;
                                                             }

                                                             // Non-table-based views get their own provider type;
                                                             // every other table view uses the base provider.
                                                             if (this.ReportView is INonTableBasedReportView)
                                                             {
                                                                 ReportPrintPreview = new NonTableReportPrintPreviewProvider(
                                                                        this.ReportView as NonTableBasedReportView,
                                                                        scaledData);
                                                             }
                                                             else
                                                             {
                                                                 ReportPrintPreview = new ReportPrintPreviewProvider(this.ReportView, scaledData);
                                                             }

                                                             // Progress is re-raised with this workspace as the
                                                             // sender, so listeners never see the provider.
                                                             ReportPrintPreview.PrintPreviewGenerationProgressChanged +=
                                                                 (sender, e) =>
                                                                 {
                                                                     if (PrintPreviewGenerationProgressChanged != null)
                                                                     {

                                                                         PrintPreviewGenerationProgressChanged(this, e);
                                                                     }
                                                                 };

                                                             // A completed generation is reported as progress 100
                                                             // on the same event, not on a separate one.
                                                             ReportPrintPreview.PrintPreviewGenerationCompleted += (sender, ev) =>
                                                             {
                                                                 if (PrintPreviewGenerationProgressChanged != null)
                                                                 {

                                                                     PrintPreviewGenerationProgressChanged(this, new ProgressChangedEventArgs(100, null));
                                                                 }
                                                             };

                                                             ReportPrintPreview.PrintingReportItem += (sender, pe) =>
                                                             {
                                                                 if (this.ReportView != null)
                                                                 {
                                                                     this.ReportView.OnReportDataItemPrinting(pe);
                                                                 }
                                                             };

                                                             // For non-table-based views the whole document is
                                                             // built before it is shown, so completion, with the
                                                             // provider's page count, is raised right here.
                                                             if (this.ReportView is INonTableBasedReportView)
                                                             {
                                                                 FixedDocument doc = ReportPrintPreview.CreateDocument();
                                                                 using (new PrintPreviewHelper(doc))
                                                                 {
                                                                     PrintView.ShowPrintPreview(doc);
                                                                 }
                                                                 RaiseReportGenerationCompleted(ReportPrintPreview.TotalPageCount);
                                                             }
                                                             else
                                                             {
                                                                 // Paged views generate their pages as the paginator
                                                                 // is read; the two handlers raise the start and end
                                                                 // events and detach themselves from the provider
                                                                 // that raised them.
                                                                 ReportPrintPreview.ReportPageGenerationStarted += OnReportPageGenerationStarted;
                                                                 ReportPreviewDocument documentPaginator = ReportPrintPreview.GetDocumentPaginator();
                                                                 ReportPrintPreview.ReportPageGenerationCompleted += OnReportPageGenerationCompleted;
                                                                 PrintView.ShowPrintPreview(documentPaginator);
                                                             }

                                                             // Page items are taken from the provider as soon as
                                                             // the preview is shown, and paged generation may
                                                             // still be running at that point.
                                                             ReportPageDataItems = ReportPrintPreview.GetReportPageDataItems();
                                                         }



                                                         if (ReportPreviewGenerationCompleted != null)
                                                         {
                                                             ReportPreviewGenerationCompleted(this, EventArgs.Empty);
                                                         }

                                                     }));

        }

        /// <summary>
        /// Runs once for each provider, since it unsubscribes itself before tracking the start and
        /// raising ReportGenerationStarted.
        /// </summary>
        private void OnReportPageGenerationStarted(object sender, EventArgs e)
        {
            ReportPrintPreviewProvider reportPrintPreviewProvider = sender as ReportPrintPreviewProvider;
            if (reportPrintPreviewProvider != null)
            {
                reportPrintPreviewProvider.ReportPageGenerationStarted -= OnReportPageGenerationStarted;
            }
            _reportTracker.TrackReportStart(this.ReportType.ToString(), this.IsCustom);
            this.RaiseReportGenerationStarted();
        }

        /// <summary>
        /// A sender that is not a ReportPrintPreviewProvider is ignored: nothing is tracked and no
        /// completion is raised.
        /// </summary>
        private void OnReportPageGenerationCompleted(object sender, EventArgs e)
        {
            ReportPrintPreviewProvider reportPrintPreviewProvider = sender as ReportPrintPreviewProvider;

            if (reportPrintPreviewProvider == null) return;
            reportPrintPreviewProvider.ReportPageGenerationCompleted -= OnReportPageGenerationCompleted;
            _reportTracker.TrackReportEnd(this.ReportType.ToString(), this.IsCustom, reportPrintPreviewProvider.TotalPageCount);
            this.RaiseReportGenerationCompleted(reportPrintPreviewProvider.TotalPageCount);

        }

        /// <summary>
        /// Fires after the rendering determined that report generation is started.
        /// </summary>
        public event EventHandler ReportGenerationStarted;


        private void RaiseReportGenerationStarted()
        {
            if (ReportGenerationStarted != null)
                ReportGenerationStarted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires after the rendering determined that report is rendered.
        /// </summary>
        public event EventHandler<ReportGenerationCompletedEventArgs> ReportGenerationCompleted;

        private void RaiseReportGenerationCompleted(int totalPageGenerated)
        {
            if (ReportGenerationCompleted != null)
                ReportGenerationCompleted(this, new ReportGenerationCompletedEventArgs(totalPageGenerated));
        }

        /// <summary>
        /// Filled by the preview and Excel document paths and cleared by CleanObjects.
        /// </summary>
        public IList<PageItem> ReportPageDataItems { get; private set; }

        /// <summary>
        /// Builds the preview of an INonTableReportView with a page generator rather than a
        /// provider. When it is called from ShowPreview the mode is already Preview, so no mode is
        /// restored at the end.
        /// </summary>
        private void ShowPreviewForNonTableReportView()
        {
            var viewMode = this.View.Mode;
            var isModeChanged = false;
            if (this.ReportView.Mode != ViewMode.Preview)
            {
                this.ReportView.Mode = ViewMode.Preview;
                isModeChanged = true;
            }

            var genRport = new ReportPrintPreviewGenerator(this.ReportView);
            FixedDocument doc = null;
            ScaleData scaledData = null;
            try
            {
                // With scaling, the generator is given the unscaled page size, and each rendered
                // page is then shrunk or grown by a layout transform.
                if (HasScaling)
                {
                    scaledData = ScaleView(this.ReportView);
                    doc = genRport.GetDocument(scaledData.OriginalSize);
                }
                else
                {
                    doc = genRport.GetDocument();
                }

                // Each page is rendered again, and scaled if needed, after the document is
                // created, so that the preview shows the final visuals.
                if (genRport.Pages != null)
                {
                    //convert report pages for print preview again
                    foreach (RFPrintPage page in genRport.Pages)
                    {
                        page.RenderPrintPage();

                        if (scaledData != null)
                        {
                            page.LayoutTransform = new ScaleTransform(scaledData.ScaleX,
                                                                                      scaledData.ScaleY);
                        }

                        page.InvalidateVisual();
                    }

                    // The text export reads the group footers placed on the pages as their page items.
                    ReportPageDataItems = genRport.Pages.Cast<ReportPrintPage>().SelectMany(p => p.DataVisuals)
                        .Where(v => v.Name == GroupStyleGenerator.PartNames.FooterGrid)
                        .Select(v => (PageItem)new PageGroupFooterItem { FooterContainer = v, HasControlTemplate = v.GetChildByType<FooterControlTemplate>(true) != null })
                        .ToList();
                }

                if (doc != null)
                {
                    PrintView.ShowPrintPreview(doc);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and shown to the user, not thrown, so ShowPreview still
                // raises ReportPreviewGenerationCompleted.
                RFLogger.LogError(ex);
                MessageBoxAlert.ShowErrorMessage(ex, true);
            }
            finally
            {
                // The page size is always restored, even after an error, so the live view keeps
                // its unscaled size.
                if (scaledData != null)
                {
                    ScaleViewRevert(this.ReportView, scaledData);
                }
            }
            //show the original viewmode of report
            if (isModeChanged)
                this.ReportView.Mode = viewMode;
        }


        #endregion

        #region Save

        /// <summary>
        /// The base serializes the report into the stream, and the same stream is then passed on to
        /// be stored as a custom report under CustomName, CustomDescription and the integer value
        /// of ReportType.
        /// </summary>
        public override void Save(Stream streamName)
        {
            //serialize data
            base.Save(streamName);

            try
            {
                // The (int) cast unboxes ReportType, so it must hold an int or an int-based enum;
                // any other value throws here, outside the catch below.
                RFDataViewModelFactory.SaveCustomReport(this.CustomName, this.CustomDescription, (int)this.ReportType, streamName);
            }
            catch (BrivodexDataException BrivodexDataException)
            {
                // Exception code 10011 is shown to the user as a message box and the save returns
                // normally; any other code is rethrown with its original stack.
                if((int)BrivodexDataException.ExceptionCode == 10011)
                {
                    RfMessageBox.Show(global::VALNEVIK.Huxley.UI.Utilities.MessageBoxAlertType.Error, RFStrings.FormDesignerRibbonWindow_WebRequestExceeded, RFStrings.FormDesignerRibbonWindow_WebRequestExceeded_MessageCaption, global::VALNEVIK.Huxley.UI.Utilities.MessageBoxAlertButtons.OK, null, RFStrings.MessageBoxAlert_Close, null, null, null);
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Opening the exported file afterwards follows the AutoOpenExportedReport setting.
        /// </summary>
        public override bool SaveAsXps(string fileName)
        {
            return SaveAsXps(fileName, AutoOpen);
        }

        /// <summary>
        /// Builds the preview, then writes either XPS directly or XPS bytes converted to PDF.
        /// Returns false on a missing prerequisite, an unloaded document or any exception, and in
        /// that last case LastErrorMessage holds the innermost exception's message.
        /// </summary>
        public override bool SaveAsXps(string fileName, bool autoOpen, bool convertToPDF = false)
        {
            bool success = true;
            try
            {
                // The check records and shows the error but does not leave the method; the steps
                // below still run.
                if (fileName.IsBlank() || this.PrintView == null)
                {
                    this.LastErrorMessage = "Pre-requisite for exporting is missing!";
                    MessageBoxAlert.ShowErrorMessage(this.LastErrorMessage);
                    success = false;
                }

                // ShowPreview only queues its work on the dispatcher, and the pages are added by
                // further queued callbacks, so the queue is processed until the application is idle.
                ShowPreview();
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => { }));
                // IsDocumentLoaded is read after the idle pump, so it reflects the preview that
                // was queued just above.
                if (this.PrintView != null && this.PrintView.IsDocumentLoaded == false)
                {
                    MessageBoxAlert.ShowErrorMessage("Export process step 2 (ShowPreview) failed!");
                    success = false;
                }

                // For PDF the XPS content is produced in memory, and the PdfManager writes the PDF
                // to fileName.
                if (convertToPDF == true)
                {
                    var xpsArray = this.GetXps();
                    var pdfManager = new PdfManager();
                    pdfManager.ConvertFromXPS(xpsArray, fileName);

                }
                else
                {
                    ExportXps(fileName);
                }

                //auto open the xps file
                if (autoOpen)
                {
                    // PDF files are opened with the PDF launcher; XPS files go through the
                    // text-file launcher.
                    if (convertToPDF == true) Win32Wrapper.LaunchPdf(fileName);
                    else Win32Wrapper.LaunchTextFile(fileName);
                }

            }
            catch (Exception ex)
            {
                this.LastErrorMessage = ex.GetInnermostException().Message;
                RFLogger.LogError(ex);
                MessageBoxAlert.ShowErrorMessage(ex, true);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Writes nothing, and raises no error, when the view is not a ReportView, because no print
        /// ticket can be built.
        /// </summary>
        private void ExportXps(string fileName)
        {

            PrintTicket printTicket = this.GetPrintTicket();
            if (printTicket != null)
            {
                //note: passing in an object here for print ticket because most analyst modules
                //      would not reference the Printing assembly
                PrintView.SaveAsXps(fileName, printTicket);
            }
        }

        /// <summary>
        /// Returns null for the same case in which ExportXps writes nothing.
        /// </summary>
        private byte[] GetXps()
        {
            //we need to pass in printing setting (orientation and page size)
            PrintTicket printTicket = this.GetPrintTicket();
            if (printTicket != null)
            {
                //not: passing in an object here for print ticket beacuse most analyst modules
                //     would not reference the Printing assembly
                return PrintView.GetXps(printTicket);
            }
            return null;
        }
       
        /// <summary>
        /// The ticket carries only the view's orientation and page media size; it is null when View
        /// is not a ReportView.
        /// </summary>
        private PrintTicket GetPrintTicket()
        {
            var reportView = this.View as ReportView;
            if (reportView == null)
{

                return null;
            }
            return new PrintTicket
            {
                PageOrientation = reportView.Orientation,
                PageMediaSize = reportView.PageMediaSize
            };
        }

        /// <summary>
        /// Both PDF overloads go through SaveAsXps with convertToPDF set, so they share its preview
        /// step and its error handling.
        /// </summary>
        public override bool SaveAsPDF(string fileName)
        {
            return SaveAsXps(fileName, AutoOpen, true);
        }
        public override bool SaveAsPDF(string fileName, bool autoOpen)
        {
            return SaveAsXps(fileName, autoOpen, true);
        }
        
        /// <summary>
        /// An empty name or a missing ReportView returns silently. Otherwise the temporary mode
        /// change is applied, and the export runs through a synchronous dispatcher Invoke, so its
        /// exceptions reach the catch here.
        /// </summary>
        public override void SaveAsCSV(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName) || this.ReportView == null)
                {
                    return;
                }
                this.ExecTempMdChg();
                // Invoke blocks while the dispatcher runs the export at this priority, so any
                // higher-priority work queued earlier, such as layout after a mode change, runs
                // first.
                DispatcherPriority dispatcherPriority = ((IsModeTemporaryChanged) ? DispatcherPriority.ContextIdle : DispatcherPriority.ApplicationIdle);
                Dispatcher.CurrentDispatcher.Invoke(dispatcherPriority, new Action<string>(this.DelayedSaveAsCsv), fileName);
            }
            catch (Exception ex)
            {
                ErrorAlert(fileName, ex);
                RFLogger.LogError(ex);
            } 
        }

        /// <summary>
        /// The finally block reverts the temporary mode change even when writing the file throws.
        /// </summary>
        private void DelayedSaveAsCsv(string fileName)
        {
            try
            {
                DelimitedFormat exportFormat = new DelimitedFormat(DelimitedTypes.Comma);
                exportFormat.Save(fileName, this.ReportView);

                if (AutoOpen)
                {
                    Win32Wrapper.LaunchTextFile(fileName);
                }
            }
            finally
            {
                this.ExecRevertMdChg();
            }
        }

        /// <summary>
        /// Same flow as SaveAsCSV, except that the delimiter is a tab.
        /// </summary>
        public override void SaveAsTSV(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName) || this.ReportView == null)
                {
                    return;
                }
                this.ExecTempMdChg();
                DispatcherPriority dispatcherPriority = ((IsModeTemporaryChanged) ? DispatcherPriority.ContextIdle : DispatcherPriority.ApplicationIdle);
                Action<string> act = new Action<string>(this.DelayedSaveAsTsv);
                Dispatcher.CurrentDispatcher.Invoke(dispatcherPriority, act, fileName);
            }
            catch (Exception ex)
            {
                ReportWorkspaceViewModelBase<RV, RDVM>.ErrorAlert(fileName, ex);
                RFLogger.LogError(ex);
            }
        }

        private void DelayedSaveAsTsv(string fileName)
        {
            try
            {
                DelimitedFormat exportFormat = new DelimitedFormat(DelimitedTypes.Tab);
                exportFormat.Save(fileName, ReportView);

                if (AutoOpen)
                {
                    Win32Wrapper.LaunchTextFile(fileName);
                }
            }
            finally
            {
                this.ExecRevertMdChg();
            }
        }

        /// <summary>
        /// Exports through the shared Excel manager, inside an AutoCursorManager scope. The result
        /// is false only when there is no view; an export error is reported through ErrorAlert and
        /// logged.
        /// </summary>
        public override bool SaveAsXLS(string fileName)
        {
            try
            {
                if (this.View == null)
                {
                    return false;
                }
                IExcelManager excelManager = ExcelManager.Instance;
                using (new AutoCursorManager(true))
                {
                    excelManager.Export(this, fileName);
                }
            }
            catch (Exception ex)
            {
                ReportWorkspaceViewModelBase<RV, RDVM>.ErrorAlert("Excel", ex);
                RFLogger.LogError(ex);
            }

            // This is also the value returned after a caught exception, and SendEmail relies on it
            // to decide whether to continue.
            return true;

        }

        /// <summary>
        /// Unlike the overload that takes a file name, this one applies the temporary mode change
        /// and passes a null file name to the Excel manager.
        /// </summary>
        public override void SaveAsXLS()
        {
            try
            {
                if (this.View == null)
                {
                    return;
                }

                this.ExecTempMdChg();

                DispatcherPriority dispatcherPriority = ((IsModeTemporaryChanged) ? DispatcherPriority.ContextIdle : DispatcherPriority.ApplicationIdle);
                Action act = new Action(this.DelayedSaveAsXls);
                Dispatcher.CurrentDispatcher.Invoke(dispatcherPriority, act);
            }
            catch (Exception ex)
            {
                ReportWorkspaceViewModelBase<RV, RDVM>.ErrorAlert("Excel", ex);
                RFLogger.LogError(ex);
            }           
        }

        private void DelayedSaveAsXls()
        {
            try
            {
                IExcelManager excelManager = ExcelManager.Instance;
                using (new AutoCursorManager(true))
                {
                    excelManager.Export(this, null);
                }
            }
            finally
            {
                this.ExecRevertMdChg();
            }
        }

        /// <summary>
        /// Looked up from the print view on first need and then cached. The cast assumes that
        /// PrintView is an RFPrintView.
        /// </summary>
        private ScrollViewer DocumentScrollViewer
        {
            get
            {
                if (this._documentScrollViewer == null && PrintView != null)
                {
                    this._documentScrollViewer = ((RFPrintView)this.PrintView).DocumentScrollViewer;
                }

                return this._documentScrollViewer;
            }
        }

        /// <summary>
        /// TemporaryModeChange reports whether it actually changed the mode. The scroll offset is
        /// saved only in that case, so ExecRevertMdChg can put the reader back where they were.
        /// </summary>
        private void ExecTempMdChg()
        {
            this.DocumentScrollViewer_VOffset = 0d;
            this.IsModeTemporaryChanged = false;
            if (TemporaryModeChange != null)
            {
                this.IsModeTemporaryChanged = TemporaryModeChange();
            }

            if (this.IsModeTemporaryChanged && this.DocumentScrollViewer != null)
            {
                this.DocumentScrollViewer_VOffset = this.DocumentScrollViewer.VerticalOffset;
            }
        }

        /// <summary>
        /// Does nothing unless ExecTempMdChg recorded a change. The offset is restored after
        /// RevertModeChange runs and is then reset, so a second call has no effect.
        /// </summary>
        private void ExecRevertMdChg()
        {
            if (this.IsModeTemporaryChanged && RevertModeChange != null)
            {
                RevertModeChange();

                if (this.DocumentScrollViewer != null && this.DocumentScrollViewer_VOffset != 0d)
                {
                    this.DocumentScrollViewer.ScrollToVerticalOffset(this.DocumentScrollViewer_VOffset);
                    this.DocumentScrollViewer_VOffset = 0d;
                }
                this.IsModeTemporaryChanged = false;
            }
        }

        /// <summary>
        /// Read from the app settings on every access. A missing key or a value that bool.TryParse
        /// rejects gives false, and "True" or "false" is accepted in any letter case.
        /// </summary>
        private static bool AutoOpen
        {
            get
            {
                string s = ConfigurationManager.AppSettings["AutoOpenExportedReport"];
                if (s == null)
                {
                    return false;
                }
                bool result;
                if (bool.TryParse(s, out result))
                {
                    return result;
                }
                return false;
            }
        }

        /// <summary>
        /// Only the file name part of the path goes into the message; callers pass "Excel" for the
        /// Excel exports.
        /// </summary>
        private static void ErrorAlert(string fileName, Exception ex)
        {
            string fn = System.IO.Path.GetFileName(fileName);
            MessageBoxAlert.ShowErrorMessage(string.Format("The report could not be exported to {0}.\n{1}", fn, ex.Message));
        }

        #endregion


        public override bool SendEmail()
        {
            return this.SendEmail(SendToEmailType.Pdf);
        }

        /// <summary>
        /// Characters replaced with a space in the Excel attachment's file name.
        /// </summary>
        private static readonly char[] ExcelInvalidChars = new char[] { '[', ']', '|', '?', '*', '<', '>', '"' };

        /// <summary>
        /// Keeps the characters of the name that are in the invalid list and then replaces each of
        /// them with a space, repeats included. Example: "Q1 [draft]?.xlsx" becomes "Q1  draft
        /// .xlsx".
        /// </summary>
        private static string GetValidExcelFileName(string fileName)
        {
            char[] invalidArray = ExcelInvalidChars;
            return fileName.ToCharArray().Where(delegate(char item) { return invalidArray.Contains(item); })
                                         .Aggregate(fileName, (current, item) => current.Replace(item, ' '));
        }

        /// <summary>
        /// Exports the report to a temporary file, opens the send-mail dialog with that file as the
        /// attachment, and always deletes the file afterwards. An unknown type keeps the ".pdf"
        /// extension but runs no export.
        /// </summary>
        public override bool SendEmail(SendToEmailType fileType)
        {
            string ext = ".pdf";
            switch (fileType)
            {
                case SendToEmailType.Pdf:
                    ext = ".pdf";
                    break;
                case SendToEmailType.Excel:
                    ext = ".xlsx";
                    break;
                case SendToEmailType.Xps:
                    ext = ".xps";
                    break;
            }


            // The report Name gives the file name, so Name must be a valid file-name stem for the
            // temp path.
            string filename = this.Name + ext;
            if (fileType == SendToEmailType.Excel)
            {
                filename = GetValidExcelFileName(filename);
            }
            string filepath = System.IO.Path.GetTempPath();
            int i = 0;
            string fullpath = System.IO.Path.Combine(filepath, filename);
            // Counts up until the name is free; for example, if "Sales.pdf" exists the next tries
            // are "Sales 1.pdf", then "Sales 2.pdf".
            while (System.IO.File.Exists(fullpath))
            {
                filename = string.Format("{0} {1}" + ext, this.Name, ++i);
                fullpath = System.IO.Path.Combine(filepath, filename);
            }

            try
            {
                bool succ = true;
                switch (fileType)
                {
                    case SendToEmailType.Excel:
                        succ = this.SaveAsXLS(fullpath);
                        break;
                    case SendToEmailType.Xps:
                        succ = this.SaveAsXps(fullpath, false);
                        break;
                    case SendToEmailType.Pdf:
                        succ = this.SaveAsPDF(fullpath, false);
                        break;
                }
                // A failed export ends here, and the finally block still deletes whatever was
                // written.
                if (succ == false)
                    return false;

                var attachments = new List<string> { fullpath };

                var sendMailParameters = new DictionaryEx();
                sendMailParameters["sender"] = this.GetType().FullName;
                sendMailParameters["attachments"] = attachments;
                var emailer = new Huxley.UI.API.Base.EntityInfo(null, null,sendMailParameters);

                var dlgRes = RFDataViewModelFactory.ShowUIViewDialog(UIViewType.SendMailForm, emailer);

                // Abort from the mail dialog opens the preferences dialog on its WEB tab and
                // counts as success. A ButtonClickedArgs result returns its CloseForm value, and
                // any other result records an error and returns false.
                if(System.Windows.Forms.DialogResult.Abort.Equals(dlgRes))
                {
                    var serviceConfigModelArgs = new EntityInfo(null, null, EditMode.AddNew, PreferencesTabOptions.WEB);
                    RFDataViewModelFactory.ShowUIViewDialog(UIViewType.PreferencesViewForm, serviceConfigModelArgs);
                    return true;
                }
                else if(
                        (dlgRes != null) 
                     && (dlgRes is ButtonClickedArgs)
                    )
                {
                    return (dlgRes as ButtonClickedArgs).CloseForm;
                }
                else
                {
                    this.LastErrorMessage = "Unspecified error when sending email.";
                    return false;
                }

            }
            catch (Exception ex)
            {
                this.LastErrorMessage = ex.GetInnermostException().Message;
                RFLogger.LogError(ex);
                MessageBoxAlert.ShowErrorMessage(ex, true);
                return false;
            }
            finally
            {
                // Runs after the dialog has returned, so the attachment exists only while the mail
                // form is open.
                if (System.IO.File.Exists(fullpath))
                    System.IO.File.Delete(fullpath);
            }
        }
        
        /// <summary>
        /// Lays the ReportView out in memory at its page size through a Viewbox before building
        /// pages, so this works without the view being on screen. The scaling applied here is not
        /// reverted in this method.
        /// </summary>
        public FixedDocument GetPrintViewDocument()
        {
            //Before preparing doc for print preview. Let's reset the underline reprot view to avoid loading data twice.
           Viewbox box =  new Viewbox() { Child = ReportView}; //Viewbox is needed to render report in // reportView.PageSize
           ReportView.ForceLoadReportForInMemoryPrinting();

            box.Measure(new Size(ReportView.PageSize.Width, ReportView.PageSize.Height));
            box.Arrange(new Rect(0, 0, ReportView.PageSize.Width, ReportView.PageSize.Height));
            box.UpdateLayout();

            // Non-table views are built by the page generator, after the forced layout above.
            if(ReportView is INonTableReportView)
            {
                return this.GetPrintViewDocumentForNonTableReportView(this.ReportView);
            }

            ReportPrintPreviewProvider printPreviewProvider;
            ScaleData scaledData = null;

            if (HasScaling == true)
            {
                scaledData = ScaleView(this.ReportView);
            }

            if (this.ReportView is INonTableBasedReportView)
            {
                printPreviewProvider = new NonTableReportPrintPreviewProvider(
                       this.ReportView as NonTableBasedReportView,
                       scaledData);
            }
            else
            {
                printPreviewProvider = new ReportPrintPreviewProvider(this.ReportView, scaledData);
            }

            printPreviewProvider.PrintingReportItem += (sender, pe) =>
            {
                if (this.ReportView != null)
                {
                    this.ReportView.OnReportDataItemPrinting(pe);
                }
            };

            // Creates the whole document in one call; the print ticket is then attached so the
            // pages print with the view's orientation and media size.
            FixedDocument doc = printPreviewProvider.CreateDocument();

            //update the print ticket with the orientation and the media size of printed report
            PrintTicket ticket = new PrintTicket
            {
                PageOrientation = this.ReportView.Orientation,
                PageMediaSize = this.ReportView.PageMediaSize
            };
            doc.PrintTicket = ticket;

            return doc;
        }

        
        /// <summary>
        /// Same construction as GetPrintViewDocument, with two differences: non-table views throw
        /// ArgumentException, and a report without data throws BrivodexDataNotFoundException before
        /// any layout.
        /// </summary>
        public FixedDocument GetPrintViewDocumentForExcel()
        {
            if(ReportView is INonTableReportView)
                throw new ArgumentException("INonTableReportView reports are not supported.");

            //Before preparing doc for print preview. Let's reset the underline reprot view to avoid loading data twice.
            var rvb = new Viewbox() { Child = ReportView };//Viewbox is needed to render report in // reportView.PageSize
            ReportView.ForceLoadReportForInMemoryPrinting();
            if (!ReportView.HasData)
                throw new BrivodexDataNotFoundException();

            rvb.Measure(new Size(ReportView.PageSize.Width, ReportView.PageSize.Height));
            rvb.Arrange(new Rect(0, 0, ReportView.PageSize.Width, ReportView.PageSize.Height));
            rvb.UpdateLayout();

            ReportPrintPreviewProvider printPreviewProvider;
            ScaleData scaledData = null;

            if (HasScaling == true)
            {
                scaledData = ScaleView(this.ReportView);
            }

            if (this.ReportView is INonTableBasedReportView)
            {
                printPreviewProvider = new NonTableReportPrintPreviewProvider(
                       this.ReportView as NonTableBasedReportView,
                       scaledData);
            }
            else
            {
                printPreviewProvider = new ReportPrintPreviewProvider(this.ReportView, scaledData);
            }

            printPreviewProvider.PrintingReportItem += (sender, pe) =>
            {
                if (this.ReportView != null)
                {
                    this.ReportView.OnReportDataItemPrinting(pe);
                }
            };

            FixedDocument doc = printPreviewProvider.CreateDocument();

            //update the print ticket with the orientation and the media size of printed report
            PrintTicket ticket = new PrintTicket
            {
                PageOrientation = this.ReportView.Orientation,
                PageMediaSize = this.ReportView.PageMediaSize
            };
            doc.PrintTicket = ticket;

            // The Excel export reads these page items after the document is built.
            ReportPageDataItems = printPreviewProvider.GetReportPageDataItems();

            return doc;
        }

        /// <summary>
        /// The mode is read from View but set on the given view, and it is put back before
        /// returning; an exception in between leaves the given view in Preview mode.
        /// </summary>
        private FixedDocument GetPrintViewDocumentForNonTableReportView(ReportView reportView)
        {
            var viewMode = this.View.Mode;
            reportView.Mode = ViewMode.Preview;

            var genRport = new ReportPrintPreviewGenerator(reportView);
            FixedDocument doc = genRport.GetDocument();

            PrintTicket ticket = new PrintTicket
            {
                PageOrientation = reportView.Orientation,
                PageMediaSize = reportView.PageMediaSize
            };
            doc.PrintTicket = ticket;

            if (genRport.Pages != null)
            {
                //convert report pages for print preview again
                foreach (RFPrintPage page in genRport.Pages)
                {
                    page.RenderPrintPage();
                    page.InvalidateVisual();
                }
            }

            reportView.Mode = viewMode;
            return doc;
        }

        /// <summary>
        /// Returns 0 when the data collection view is not a ListCollectionView.
        /// </summary>
        public Int32 ReportDataItemCount
        {
            get
            {
                var lcv = this.DataViewModel.DataCollectionView as ListCollectionView;
                if (lcv == null)
                {
                    return 0;
                }
                return lcv.Count;
            }
        }

        /// <summary>
        /// Must follow PrepareNonTableBasedReportViewForPrinting and returns null before it. It
        /// also returns null for a view that is not a NonTableBasedReportView, and builds only the
        /// page at pageIndex.
        /// </summary>
        public FixedDocument GetNonTableBasedReportPrintDocumentAsync(INonTableBasedReportView nonTableBasedReportView, int pageIndex)
        {
            if (!_hasAsyncPrintViewPrepared)
            {
                return null;
            }

            var reportView = nonTableBasedReportView as NonTableBasedReportView;

            if (reportView == null)
            {
                return null;
            }

            ScaleData scaledData = null;

            if (HasScaling == true)
            {
                scaledData = ScaleView(reportView);
            }

            var printPreviewProvider = new NonTableReportPrintPreviewProvider(reportView, scaledData);
            // Stored so that CleanObjects can cancel its page generation.
            ReportPrintPreview = printPreviewProvider;

            printPreviewProvider.PrintingReportItem += (sender, pe) =>
            {
                reportView.OnReportDataItemPrinting(pe);
            };
            FixedDocument doc = printPreviewProvider.CreateDocument(pageIndex);

            var ticket = new PrintTicket
            {
                PageOrientation = reportView.Orientation,
                PageMediaSize = reportView.PageMediaSize
            };
            doc.PrintTicket = ticket;

            // Scaling is reverted right after this page is built, so each page request scales from
            // the unscaled size.
            if (scaledData != null)
            {
                ScaleViewRevert(reportView, scaledData);
            }

            return doc;
        }

        /// <summary>
        /// Lays the view out at its page size and marks it ready for the page-by-page calls. The
        /// flag is set even when the view is not an INonTableBasedReportView, in which case null is
        /// returned.
        /// </summary>
        public INonTableBasedReportView PrepareNonTableBasedReportViewForPrinting()
        {
            //Reset the underline report view
            var rvb = new Viewbox() { Child = ReportView };
            ReportView.ForceLoadReportForInMemoryPrinting();

            Size pageDimension = ReportView.PageSize;

            rvb.Measure(new Size(pageDimension.Width, pageDimension.Height));
            rvb.Arrange(new Rect(0, 0, pageDimension.Width, pageDimension.Height));
            rvb.UpdateLayout();           

            _hasAsyncPrintViewPrepared = true;

            return this.ReportView as INonTableBasedReportView;
        }


        /// <summary>
        /// Cached on the first non-null read, which also hooks RebindingNeeded once; while
        /// DataViewModel is null, each read tries again.
        /// </summary>
        public IReportDataViewModel ReportDataViewModel
        {
            get 
            {
                if(_reportDataViewModel == null)
                {
                    _reportDataViewModel = this.DataViewModel;
                    if (_reportDataViewModel != null)
                    {
                        _reportDataViewModel.RebindingNeeded += OnDataViewModel_RebindingNeeded;
                    }
                }
                return _reportDataViewModel;
            }
        }

        private void OnDataViewModel_RebindingNeeded(object sender, EventArgs e)
        {
            this.Rebind();
        }
        
        /// <summary>
        /// Used as a string by the tracker and unboxed to int in Save.
        /// </summary>
        public object ReportType { get; set; }

        public string ExcelTemplateFilename { get; set; }

        /// <summary>
        /// Set to 0 by the main constructor.
        /// </summary>
        public short ExcelDetailIndent { get; set; }

        public Boolean ExcelGroupHeaderP13Indent { get; set; }
        
        public bool HideExcelHeader { get; set; }

        /// <summary>
        /// Null when the base data view model is not an RDVM.
        /// </summary>
        public RDVM DataViewModel => base.DataViewModel as RDVM;

        /// <summary>
        /// Null when the base view is not a ReportView; most of the export and preview paths then
        /// return early or skip their work.
        /// </summary>
        public virtual ReportView ReportView => base.View as ReportView;

        /// <summary>
        /// Fires while print preview generation progress changes.
        /// </summary>
        public event PrintPreviewGenerationProgressChangedHandler PrintPreviewGenerationProgressChanged;

        /// <summary>
        /// Fires when print preview generation operation started.
        /// </summary>
        public event EventHandler ReportPreviewGenerationStarted;

        /// <summary>
        /// Fires when print preview generation process completed.
        /// </summary>
        public event EventHandler ReportPreviewGenerationCompleted;

        
        /// <summary>
        /// Picks the largest scale, at most 100 percent, that fits the visible columns into the
        /// printable width, then rebuilds the preview only if the scale changed.
        /// </summary>
        public override void Shrink1Page()
        {

            double scale1pg = 1d;

            ReportView reportView = this.ReportView;
            double reportWidth = reportView.ReportDataListView.Columns.Where(s => s.Visibility == Visibility.Visible).Sum(s => s.ActualWidth);

            // The width available is the page width minus the left and right padding and a 25-unit
            // margin. Example: a page 850 wide with 25 padding on each side leaves 775; columns
            // summing to 1550 then give 0.5.
            scale1pg = ((reportView.PageSize.Width - reportView.Padding.Left - reportView.Padding.Right) - 25) / reportWidth;

            int scaleData = (int)(Math.Min(scale1pg, 1) * Scaling.Multiplier);
            
            // The percentage never goes below 10, however wide the columns are.
            if (scaleData < 10)
            {
                scaleData = 10;
            }

            // Exit if already at the scaling required
            if (this.PrintingScalePercentage == scaleData) return;

            this.PrintingScalePercentage = scaleData;
            this.ShowPreview();
        }


        /// <summary>
        /// Shrinks or grows the view's portrait page size by PrintingScalePercentage and returns
        /// what is needed to undo it. It returns null when no scaling is set.
        /// </summary>
        private ScaleData ScaleView(ReportView rv)
        {
            if (HasScaling == false)
            {
                return null;
            }

            ScaleData sd = new ScaleData
            {
                PgOrientation = rv.Orientation,
                OriginalSizeAsPortrait = rv.PageSizeAsPortrait,
            };

            Scaling s = new Scaling(PrintingScalePercentage);

            var scaleX = s.Width;
            var scaleY = s.Height;
            // The scale factors are given for portrait; for any other orientation they are swapped
            // so that they match the rotated page.
            if (rv.Orientation != PageOrientation.Portrait)
            {
                var t = scaleX;
                scaleX = scaleY;
                scaleY = t;
            }
            sd.ScaleX = scaleX;
            sd.ScaleY = scaleY;

            sd.ScaledSizeAsPortrait = s.Scale(sd.OriginalSizeAsPortrait);
            // This changes the live view; ScaleViewRevert must put OriginalSizeAsPortrait back
            // before the view is scaled again.
            rv.PageSizeAsPortrait = sd.ScaledSizeAsPortrait;

            return sd;
        }

        /// <summary>
        /// Restores only the page size; the layout transforms set on preview pages are left as they
        /// are.
        /// </summary>
        private static void ScaleViewRevert(ReportView rv, ScaleData scaledData)
        {
            rv.PageSizeAsPortrait = scaledData.OriginalSizeAsPortrait;
            
            
        }

    }
}
